/*
 * Holds an editable graphic table: a dictionary of GraphicTableRecord objects keyed by record
 * number, backed by a GraphicTableFile that carries the printer number, input device type, table
 * number and archive path. Grid edits go through undoable commands run inside
 * GraphicTableUndoManager transactions, and each command that reports a change sets the table's
 * dirty flag. The dictionary is the live state: before any save, backup, export to a table file or
 * byte dump, SetGraphicTableFile copies the non-empty records back into the file object. The same
 * records are rendered as CSV, fixed-width, tab-delimited, XML and export rows, and can be
 * imported from a table file or delimited text, with per-record warnings collected rather than
 * aborting the import.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Text;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Imaging;
using System.Globalization;
using System.Xml;
using System.IO;
using Microsoft.VisualBasic.FileIO;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.CommandBuilder;
using DalleTro.Undo;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Elements
{
	/// <summary>
	/// グラフィックテーブルのクラスです。
	/// </summary>
	[Serializable()]
	public class GraphicTable : Table
	{
		/// <summary>
		/// テーブル名の長さを指定します。
		/// </summary>
		private const int OutputTableNameLengthMax = 14;

		/// <summary>
		/// 出力するレコード数の長さを指定します。
		/// </summary>
		private const int OutputDataCountLength = 4;

		/// <summary>
		/// ファイルより読み込んだグラフィックテーブルオブジェクトを取得・設定します。
		/// </summary>
		private GraphicTableFile mGraphicTableFile;

		/// <summary>
		/// グラフィックテーブルのレコードを取得・設定します。
		/// </summary>
		private Dictionary<int, GraphicTableRecord> mRecords = null;

		/// <summary>
		/// Undoマネージャを取得・設定します。
		/// </summary>
		[NonSerialized()]
		private GraphicTableUndoManager mUndoManager = null;

		/// <summary>
		/// 更新状態フラグを取得・設定します。
		/// </summary>
		[NonSerialized()]
		private bool mIsChanged = false;

		#region コンストラクタ

		/// <summary>
		/// 新規のグラフィックテーブルのクラスを初期化します。
		/// </summary>
		/// <param name="tableNo">テーブル番号を指定します。</param>
		/// <param name="projectFinder">プロジェクトファインダを指定します。</param>
		/// <param name="defaultRecord">デフォルトレコードをセットするかどうかを指定します。</param>
		public GraphicTable(int tableNo, ProjectItemFinder projectFinder, bool defaultRecord)
			: base(projectFinder)
		{
			// The new file takes its printer number, device type and archive from the project
			// finder, so the finder and its PrinterInfo and InputDeviceInfo must be non-null for
			// this constructor.
			int printerNo = projectFinder.PrinterInfo.No;
			string deviceType = projectFinder.InputDeviceInfo.DeviceTypeString;
			mGraphicTableFile = new GraphicTableFile(printerNo, deviceType, tableNo, projectFinder.ProjectArchive);
			mRecords = new Dictionary<int, GraphicTableRecord>();
			// With defaultRecord false the table starts with no records at all, which is how
			// Import builds its throwaway probe table.
			if (defaultRecord)
			{
				this.SetDefaultRecord();
			}
		}

		/// <summary>
		/// ファイルより読み込んだグラフィックテーブルのクラスを初期化します。
		/// </summary>
		/// <param name="file">ファイルを指定します。</param>
		/// <param name="projectFinder">プロジェクトファインダを指定します。</param>
		public GraphicTable(GraphicTableFile file, ProjectItemFinder projectFinder)
			: base(projectFinder)
		{
			// バージョンアップ対応
			if (string.IsNullOrEmpty(file.InputDeviceType) && projectFinder != null && projectFinder.DeviceInfo != null)
			{
				// Reached only when the file has no input device type and the finder carries
				// device info. For the designer tool type in LibraryConfiguration the device is
				// first looked up from the file's own printer number, falling back to the
				// project's device; for other tool types the project's device type is used
				// directly.
				if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
				{
					// 新ソフト「ELaBe Designer」でセットするプリンタNo.に該当する対象機種が複数ある場合には、
					// 対象機種の精査を行う。
					DeviceInfo devInfo = DeviceInfo.GetDeviceInfo(file.PrinterNo, file.InputDeviceType);
					// A null result means no device definition matched, and the project's current
					// device type is written into the file instead.
					if (devInfo != null)
					{
						file.InputDeviceType = devInfo.InputDeviceInfo.DeviceTypeString;
					}
					else
					{
						file.InputDeviceType = projectFinder.DeviceInfo.InputDeviceInfo.DeviceTypeString;
					}
				}
				else
				{
					file.InputDeviceType = projectFinder.DeviceInfo.InputDeviceInfo.DeviceTypeString;
				}
			}
			// The file object is kept by reference, so the device type filled in above is also
			// visible to whoever passed the file in.
			mGraphicTableFile = file;
			mRecords = new Dictionary<int, GraphicTableRecord>();

			// Each file record is converted to an editable record; one whose conversion throws is
			// silently dropped, and a later record with the same RecordNo overwrites an earlier
			// one in the dictionary.
			foreach (GraphicTableFileRecord fileRecord in file.Records)
			{
				try
				{
					GraphicTableRecord record = new GraphicTableRecord(fileRecord);
					mRecords[record.RecordNo] = record;
				}
				catch
				{
				}
			}
		}

		#endregion // コンストラクタ

		/// <summary>
		/// オブジェクトのクローンを作製します。
		/// </summary>
		/// <returns>オブジェクトのクローン。</returns>
		public override object Clone()
		{
			// The copy gets its own file clone and a fresh dictionary of record clones, so edits
			// on the clone are made on separate objects from this table's.
			GraphicTable clone = (GraphicTable)base.Clone();
			if (mGraphicTableFile != null)
			{
				clone.mGraphicTableFile = (GraphicTableFile)mGraphicTableFile.Clone();
			}
			clone.mRecords = new Dictionary<int, GraphicTableRecord>();
			foreach (int recordNo in mRecords.Keys)
			{
				clone.mRecords[recordNo] = (GraphicTableRecord)mRecords[recordNo].Clone();
			}

			// The clone starts with no undo history; its UndoManager getter creates a new manager
			// on first use.
			clone.mUndoManager = null;
			return clone;
		}

		#region プロパティ

		/// <summary>
		/// このプロパティは下位互換性のために使用するものであり、一般に使用してはいけません。
		/// </summary>
		public string CreatorProductVersion
		{
			get { return mGraphicTableFile.CreatorProductVersion; }
		}

		/// <summary>
		/// ファイル格納パスまたは取得した取得元ファイルの相対パスを取得します。該当するファイルがない場合は null を返します。
		/// </summary>
		public override string RelativePath
		{
			get { return mGraphicTableFile.RelativePath; }
		}

		/// <summary>
		/// 表示対象としているテーブルが属しているプリンタ番号を取得します。
		/// </summary>
		public override int LoadedPrinterNo
		{
			get { return mGraphicTableFile.PrinterNo; }
		}

		/// <summary>
		/// 表示対象としているテーブルが属している入力デバイスの種類を取得します。
		/// </summary>
		public override string LoadedInputDeviceType
		{
			get { return mGraphicTableFile.InputDeviceType; }
		}

		/// <summary>
		/// テーブル番号を取得・設定します。
		/// </summary>
		public override int LoadedTableNo
		{
			get { return mGraphicTableFile.TableNo; }
			// Changing the number rewrites the file's table number, and every later lookup that
			// uses LoadedTableNo (device table info, GetRegistrationData, the output headers)
			// follows it.
			set { mGraphicTableFile.TableNo = value; }
		}

		/// <summary>
		/// 最大のレコード番号を取得します。
		/// </summary>
		public override int MaxRecordNo
		{
			get
			{
				// Returns 0 for an empty table. Blank records added by GetRecord count too, so
				// keys 2 and 7 plus a blank 9 give 9.
				int maxRecordNo = 0;
				foreach (int recordNo in mRecords.Keys)
				{
					maxRecordNo = Math.Max(maxRecordNo, recordNo);
				}
				return maxRecordNo;
			}
		}

		/// <summary>
		/// プロジェクトファインダを取得・設定します。
		/// </summary>
		public override ProjectItemFinder ProjectFinder
		{
			get { return base.ProjectFinder; }
			set
			{
				// Keeps the file's archive in step with the finder so Save and Remove act on the
				// same project archive; clearing the finder detaches the file from any archive.
				base.ProjectFinder = value;
				if (value == null)
				{
					mGraphicTableFile.ProjectArchive = null;
				}
				else
				{
					mGraphicTableFile.ProjectArchive = value.ProjectArchive;
				}
			}
		}

		/// <summary>
		/// Undoマネージャを取得します。
		/// </summary>
		public GraphicTableUndoManager UndoManager
		{
			get
			{
				// Created lazily because the field is not serialized and Clone sets it to null, so
				// both a deserialized table and a clone get a fresh manager here.
				if (mUndoManager == null)
				{
					mUndoManager = new GraphicTableUndoManager();
				}
				return mUndoManager;
			}
		}

		/// <summary>
		/// Undo 操作が可能かどうかを示す値を返します。
		/// </summary>
		public bool IsEnabledUndo
		{
			get { return this.UndoManager.IsEnabledUndo; }
		}

		/// <summary>
		/// Redo 操作が可能かどうかを示す値を返します。
		/// </summary>
		public bool IsEnabledRedo
		{
			get { return this.UndoManager.IsEnabledRedo; }
		}

		/// <summary>
		/// 更新状態を取得・設定します。
		/// </summary>
		public override bool IsChanged
		{
			get
			{
				// True when the table flag is set or any record reports its own change; the loop
				// stops at the first changed record.
				bool isChanged = mIsChanged;
				if (!isChanged)
				{
					foreach (GraphicTableRecord record in mRecords.Values)
					{
						if (record.IsChanged)
						{
							isChanged = true;
							break;
						}
					}
				}
				return isChanged;
			}
			set
			{
				// Setting true marks only the table; setting false also clears every record's
				// flag, which Save and SaveAs rely on to leave the whole table clean.
				if (value)
				{
					mIsChanged = true;
				}
				else
				{
					mIsChanged = false;
					foreach (GraphicTableRecord record in mRecords.Values)
					{
						record.IsChanged = false;
					}
				}
			}
		}

		/// <summary>
		/// テーブルデータが保存済みかどうかを示す値を返します。
		/// </summary>
		public bool IsSaved
		{
			get
			{
				// A table counts as saved once its file has a non-empty relative path; Remove and
				// ChangeFileName use the same test to do nothing for unsaved tables.
				bool isSaved = (string.IsNullOrEmpty(mGraphicTableFile.RelativePath) == false);
				return isSaved;
			}
		}

		#endregion // プロパティ

		/// <summary>
		/// 指定したデータ列で許容される最大文字数を返します。該制約がない場合は -1 を返します。
		/// </summary>
		/// <param name="dataColumnIndex">データ列のインデックスを指定します。</param>
		/// <returns>データ列で許容される最大文字数。該制約がない場合は -1。</returns>
		public override int GetMaxLength(int dataColumnIndex)
		{
			// Byte lengths depend on the printer's encoding; without printer info the system
			// default encoding is used, as in the command and export methods.
			Encoding encoding = this.PrinterInfo?.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}

			// Takes the longest graphic name in bytes, then caps it by the device limit for this
			// table number when that limit is known. Names of 2 and 5 bytes with a limit of 4 give
			// 4; an empty table gives 0.
			int maxLength = 0;
			foreach (KeyValuePair<int, GraphicTableRecord> pair in mRecords)
			{
				int byteCount = encoding.GetByteCount(pair.Value.GraphicName);
				maxLength = Math.Max(maxLength, byteCount);
			}

			InputDeviceGraphicTableInfo tableInfo = this.InputDeviceInfo?.TableInfo.GetGraphicTable(this.LoadedTableNo);
			if (tableInfo != null)
			{
				maxLength = Math.Min(maxLength, tableInfo.GraphicNameLengthMax);
			}
			return maxLength;
		}

		/// <summary>
		/// 指定したテーブル番号と登録フォーマットの組に登録されているデータのうち、最初のデータを取得します。該当データがない場合は null を返します。
		/// </summary>
		/// <param name="tableNo">テーブル番号を指定します。</param>
		/// <param name="registrationNo">登録フォーマットを指定します。</param>
		/// <returns>データの文字列表現。該当データがない場合は null</returns>
		public override string GetRegistrationData(int tableNo, int registrationNo)
		{
			// Only answers for the loaded table number; any other number gives null without
			// looking at the records.
			if (tableNo != LoadedTableNo)
			{
				return null;
			}
			List<GraphicTableRecord> validRecords = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.RegistrationNo == registrationNo)
				{
					validRecords.Add(record);
				}
			}
			// Picks the matching record with the lowest RecordNo, whatever order the dictionary
			// yields: records 4 and 2 both registered as 10 return record 2's name. No match
			// returns null.
			GraphicTableRecord firstRecord = null;
			foreach (GraphicTableRecord record in validRecords)
			{
				if (firstRecord == null)
				{
					firstRecord = record;
				}
				else if (firstRecord.RecordNo > record.RecordNo)
				{
					firstRecord = record;
				}
			}
			return firstRecord?.GraphicName;
		}

		/// <summary>
		/// 指定したテーブル番号と登録フォーマットの組に登録されているデータのうち、最初のデータを取得します。該当データがない場合は null を返します。
		/// </summary>
		/// <param name="tableNo">テーブル番号を指定します。</param>
		/// <param name="registrationNo">登録フォーマットを指定します。</param>
		/// <returns>データのビットマップ表現。該当データがない場合は null</returns>
		public Bitmap GetRegistrationGraphic(int tableNo, int registrationNo)
		{
			if (tableNo != LoadedTableNo)
			{
				return null;
			}
			List<GraphicTableRecord> validRecords = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.RegistrationNo == registrationNo)
				{
					validRecords.Add(record);
				}
			}
			GraphicTableRecord firstRecord = null;
			foreach (GraphicTableRecord record in validRecords)
			{
				if (firstRecord == null)
				{
					firstRecord = record;
				}
				else if (firstRecord.RecordNo > record.RecordNo)
				{
					firstRecord = record;
				}
			}
			if (firstRecord == null)
			{
				return null;
			}
			// A matching record with no bitmap yields GraphicTableRecord.EmptyGraphic, so callers
			// get null only when no record matches or the table number differs.
			Bitmap bitmap = firstRecord.Graphic;
			if (bitmap == null)
			{
				bitmap = GraphicTableRecord.EmptyGraphic;
			}
			return bitmap;
		}

		/// <summary>
		/// 表示対象となったテーブルファイルを閉じます。
		/// </summary>
		public override void Close()
		{
			// Closes the file and clears the undo history, so Undo cannot reach edits made before
			// the close.
			mGraphicTableFile.Close();
			this.UndoManager.Clear();
		}

		/// <summary>
		/// 表示対象となったテーブルファイルに入力内容を保存します。
		/// </summary>
		public override void Save(string tableName)
		{
			// Records are copied into the file before it is written, and the dirty flags are
			// cleared only after Save returns, so a save that throws leaves the table marked as
			// changed.
			this.SetGraphicTableFile();

			mGraphicTableFile.Save();
			this.IsChanged = false;
		}

		/// <summary>
		/// 表示対象となったテーブルファイルに入力内容を名前を付けて保存します。
		/// </summary>
		public override void SaveAs(string relativePath, string tableName)
		{
			// Same order as Save: refresh the file's records, write them to the new relative path,
			// then clear the dirty flags.
			this.SetGraphicTableFile();

			mGraphicTableFile.SaveAs(relativePath, true);
			this.IsChanged = false;
		}

		/// <summary>
		/// 表示対象となったテーブルファイルを表すバイト料配列を返します。
		/// </summary>
		public override byte[] GetFileData(string tableName)
		{
			// The file's records are refreshed first so the returned bytes include unsaved edits;
			// the dirty flags are left as they are.
			this.SetGraphicTableFile();

			byte[] byteArray = mGraphicTableFile.GetData();
			return byteArray;
		}

		/// <summary>
		/// 表示対象となったテーブルファイルを表示規定としてプロジェクトから削除します。該当するテーブルファイルが新規の場合は削除しません。
		/// </summary>
		public override void Remove()
		{
			// An unsaved table has no path and nothing is removed; otherwise the file is closed
			// before its entry is removed from the project archive.
			string relativePath = mGraphicTableFile.RelativePath;
			if (!string.IsNullOrEmpty(relativePath))
			{
				mGraphicTableFile.Close();
				this.ProjectFinder.ProjectArchive.RemoveFile(relativePath);
			}
		}

		/// <summary>
		/// テーブルのレコード数が機種定義の上限を超えている場合は例外をスローします。
		/// </summary>
		public void CheckRecordCount()
		{
			// Blank records are not counted. With RecordCountMax 100, 101 non-empty records throw
			// an InvalidOperationException whose message contains the limit.
			int recordCount = 0;
			foreach (int recordNo in mRecords.Keys)
			{
				if (mRecords[recordNo].IsEmpty == false)
				{
					recordCount++;
				}
			}
			int recordCountMax = this.RecordCountMax;
			if (recordCount > recordCountMax)
			{
				string errorMessage = string.Format(ErrorMessage.TableRecordsTooMuch, recordCountMax);
				throw new InvalidOperationException(errorMessage);
			}
		}

		/// <summary>
		/// テーブルの登録No.の重複を確認します。重複するレコード番号を返します。重複がない場合は 0 を返します。
		/// </summary>
		public override int CheckDuplicateRegisterNo()
		{
			// Sorting by RecordNo means the first repeat found involves the earliest duplicate:
			// records 1 and 3 registered as 10 and record 2 as 20 give 1. Records without an
			// enabled registration number are skipped, and 0 means no duplicate.
			int recordNo = 0;
			List<GraphicTableRecord> sortedRecords = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				sortedRecords.Add(record);
			}
			sortedRecords.Sort((x, y) => x.RecordNo - y.RecordNo);
			Dictionary<int, GraphicTableRecord> registeredRecords = new Dictionary<int, GraphicTableRecord>();
			foreach (GraphicTableRecord record in sortedRecords)
			{
				if (record.IsEnabledRegistrationNo)
				{
					if (registeredRecords.ContainsKey(record.RegistrationNo))
					{
						GraphicTableRecord sameRecord = registeredRecords[record.RegistrationNo];
						// Because the list is in RecordNo order, the record already stored always
						// has the lower number, so Math.Min returns it.
						recordNo = Math.Min(sameRecord.RecordNo, record.RecordNo);
						break;
					}
					else
					{
						registeredRecords.Add(record.RegistrationNo, record);
					}
				}
			}
			return recordNo;
		}

		/// <summary>
		/// 表示対象となったテーブルファイルの保存ファイル名を変更します。
		/// </summary>
		public override void ChangeFileName(string newFileName, string newExtension, bool delayed)
		{
			// Unsaved tables have no file name to change, so the call returns without effect.
			string relativePath = this.RelativePath;
			if (string.IsNullOrEmpty(relativePath))
			{
				return;
			}
			// The new path keeps the current directory part and swaps in the new name and
			// extension; the delayed flag is passed through to the file object unchanged.
			string newRelativePath = Table.MakeRelativePath(relativePath, newFileName, newExtension);
			mGraphicTableFile.ChangeFileName(newRelativePath, delayed);
		}

		/// <summary>
		/// テーブルの内容をCSV形式で取得します。
		/// </summary>
		/// <param name="tableName">テーブル名を指定します。</param>
		/// <param name="checkError">エラーチェックを行うかどうかを指定します。</param>
		/// <param name="returnCode">改行記号を指定します。</param>
		/// <param name="recordCount">テーブルのレコードの数を取得します。</param>
		/// <returns>テーブルデータの配列。</returns>
		public override IList<string[]> GetCommandCsvFormatData(string tableName, bool checkError, char returnCode, out int recordCount)
		{
			List<string[]> outputData = new List<string[]>();

			// When printer info is missing the system default encoding measures the table name's
			// bytes for the header.
			Encoding encoding = this.PrinterInfo?.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}

			int tableNo = this.LoadedTableNo;
			int nameBytes = encoding.GetByteCount(tableName);
			// Header row: the table number and the name's byte count as two-digit strings, then
			// the name itself; table 3 with a 6-byte name gives 03, 06 and the name.
			outputData.Add(new string[] { tableNo.ToString("D2", CultureInfo.InvariantCulture), nameBytes.ToString("D2", CultureInfo.InvariantCulture), tableName });

			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			// Blank records are skipped. With checkError, a non-empty record without a usable
			// registration number stops the whole output with an error naming that property.
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.IsEmpty)
				{
					continue;
				}
				if (checkError)
				{
					if (record.IsEnabledRegistrationNo == false)
					{
						PropertyDescriptorCollection propDescCol = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
						PropertyDescriptor propDesc = propDescCol.Find("RegistrationNo", false);
						string parameterName = PropertyInputCheck.GetParameterName(propDesc);
						string errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, parameterName);
						throw new InvalidOperationException(errorMessage);
					}
				}
				records.Add(record);
			}

			// The count limit applies to non-empty records only and is checked before any record
			// is formatted.
			int recordCountMaximum = this.RecordCountMax;
			if (records.Count > recordCountMaximum)
			{
				// 各表のレコード数オーバーチェック
				string errorMessage = string.Format(ErrorMessage.TableRecordsTooMuch, recordCountMaximum);
				throw new InvalidOperationException(errorMessage);
			}
			// CSV rows follow record number order, unlike the fixed-width and tab-delimited
			// outputs, which sort by registration number.
			records.Sort((x, y) => x.RecordNo - y.RecordNo);
			recordCount = records.Count;

			InputDeviceTableInfo tableInfo = this.InputDeviceInfo?.TableInfo;
			InputDeviceGraphicTableInfo graphicTableInfo = tableInfo?.GetGraphicTable(tableNo);
			// Check and formatting failures for a record are rethrown as TableFormatException
			// carrying that record, so callers can point at the failing row.
			foreach (GraphicTableRecord record in records)
			{
				try
				{
					if (checkError)
					{
						this.CheckRegistrationNo(record.RegistrationNoString, false);
						this.CheckGraphicName(record.GraphicName);
						Bitmap graphic = record.Graphic;
						if (graphic != null)
						{
							this.CheckGraphic(graphic, false);
						}
					}
					// tableInfo and graphicTableInfo are null when the table has no input device
					// info; they are passed on to the record as they are.
					string[] recordData = record.GetCommandCsvFormatData(tableInfo, graphicTableInfo, encoding, returnCode);
					outputData.Add(recordData);
				}
				catch (Exception ex)
				{
					throw new TableFormatException(record, ex.Message, ex);
				}
			}

			return outputData;
		}

		/// <summary>
		/// テーブルの内容を固定長コマンド用に変換します。
		/// </summary>
		/// <param name="tableName">テーブル名を指定します。</param>
		/// <param name="checkError">エラーチェックを行うかどうかを指定します。</param>
		/// <param name="returnCode">改行記号を指定します。</param>
		/// <param name="recordCount">テーブルのレコードの数を取得します。</param>
		/// <returns>テーブルデータの配列。</returns>
		public override IList<string[]> GetCommandFixedFormatData(string tableName, bool checkError, char returnCode, out int recordCount)
		{
			List<string[]> outputData = new List<string[]>();

			PrinterInfo printerInfo = this.PrinterInfo;
			InputDeviceInfo deviceInfo = this.InputDeviceInfo;
			// Unlike the CSV path, this format needs both printer and device info and throws
			// without them.
			if (printerInfo == null || deviceInfo == null)
			{
				throw new InvalidOperationException();
			}

			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.IsEmpty)
				{
					continue;
				}
				if (checkError)
				{
					if (record.IsEnabledRegistrationNo == false)
					{
						PropertyDescriptorCollection propDescCol = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
						PropertyDescriptor propDesc = propDescCol.Find("RegistrationNo", false);
						string parameterName = PropertyInputCheck.GetParameterName(propDesc);
						string errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, parameterName);
						throw new InvalidOperationException(errorMessage);
					}
				}
				records.Add(record);
			}

			int recordCountMaximum = this.RecordCountMax;
			if (records.Count > recordCountMaximum)
			{
				// 各表のレコード数オーバーチェック
				string errorMessage = string.Format(ErrorMessage.TableRecordsTooMuch, recordCountMaximum);
				throw new InvalidOperationException(errorMessage);
			}
			// Sorted by registration number, then by record number when two records share a
			// registration number.
			records.Sort((x, y) =>
			{
				int result = x.RegistrationNo - y.RegistrationNo;
				if (result == 0)
				{
					result = x.RecordNo - y.RecordNo;
				}
				return result;
			});
			recordCount = records.Count;

			// Header fields: the name trimmed to OutputTableNameLengthMax (14) bytes and
			// right-padded with NUL to exactly 14 bytes, then the record count as
			// OutputDataCountLength (4) digits, so 12 records give 0012.
			// GetOutputDataFromFixedCommandData reads these exact widths back, so both sides must
			// change together.
			int nameLength = GraphicTable.OutputTableNameLengthMax;
			string titleName = printerInfo.TrimByte(tableName, nameLength, true);
			titleName = printerInfo.PadRightByte(titleName, nameLength, '\0');
			int countLength = GraphicTable.OutputDataCountLength;
			string countFormat = "D" + countLength.ToString(CultureInfo.InvariantCulture);
			string titleCount = recordCount.ToString(countFormat, CultureInfo.InvariantCulture);
			outputData.Add(new string[] { titleName, titleCount });
			InputDeviceGraphicTableInfo graphicTableInfo = deviceInfo.TableInfo.GetGraphicTable(this.LoadedTableNo);
			foreach (GraphicTableRecord record in records)
			{
				try
				{
					if (checkError)
					{
						this.CheckRegistrationNo(record.RegistrationNoString, false);
						this.CheckGraphicName(record.GraphicName);
						Bitmap graphic = record.Graphic;
						if (graphic != null)
						{
							this.CheckGraphic(graphic, false);
						}
					}
					// The record builds its own fixed-width fields from the printer and device
					// definitions and this table's graphic settings.
					string[] recordData = record.GetCommandFixedFormatData(printerInfo, deviceInfo, graphicTableInfo, returnCode);
					outputData.Add(recordData);
				}
				catch (Exception ex)
				{
					throw new TableFormatException(record, ex.Message, ex);
				}
			}

			return outputData;
		}

		/// <summary>
		/// テーブルの内容をタブ区切りコマンド用に変換します。
		/// </summary>
		/// <param name="tableName">テーブル名を指定します。</param>
		/// <param name="checkError">エラーチェックを行うかどうかを指定します。</param>
		/// <param name="returnCode">改行記号を指定します。</param>
		/// <param name="recordCount">テーブルのレコードの数を取得します。</param>
		/// <returns>テーブルデータの配列。</returns>
		public override IList<string[]> GetCommandTabDelimitedFormatData(string tableName, bool checkError, char returnCode, out int recordCount)
		{
			List<string[]> outputData = new List<string[]>();

			PrinterInfo printerInfo = this.PrinterInfo;
			InputDeviceInfo deviceInfo = this.InputDeviceInfo;
			if (printerInfo == null || deviceInfo == null)
			{
				throw new InvalidOperationException();
			}

			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.IsEmpty)
				{
					continue;
				}
				if (checkError)
				{
					if (record.IsEnabledRegistrationNo == false)
					{
						PropertyDescriptorCollection propDescCol = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
						PropertyDescriptor propDesc = propDescCol.Find("RegistrationNo", false);
						string parameterName = PropertyInputCheck.GetParameterName(propDesc);
						string errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, parameterName);
						throw new InvalidOperationException(errorMessage);
					}
				}
				records.Add(record);
			}

			int recordCountMaximum = this.RecordCountMax;
			if (records.Count > recordCountMaximum)
			{
				// 各表のレコード数オーバーチェック
				string errorMessage = string.Format(ErrorMessage.TableRecordsTooMuch, recordCountMaximum);
				throw new InvalidOperationException(errorMessage);
			}
			records.Sort((x, y) =>
			{
				int result = x.RegistrationNo - y.RegistrationNo;
				if (result == 0)
				{
					result = x.RecordNo - y.RecordNo;
				}
				return result;
			});
			recordCount = records.Count;

			// The name is trimmed to 14 bytes but not padded, and the count has no fixed width,
			// because delimiters separate the fields in this format.
			int nameLength = GraphicTable.OutputTableNameLengthMax;
			string titleName = printerInfo.TrimByte(tableName, nameLength, true);
			string titleCount = recordCount.ToString(CultureInfo.InvariantCulture);
			outputData.Add(new string[] { titleName, titleCount });
			// Here the encoding is needed only to format the records, with the same default
			// fallback as elsewhere.
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}
			InputDeviceGraphicTableInfo graphicTableInfo = deviceInfo.TableInfo.GetGraphicTable(this.LoadedTableNo);
			foreach (GraphicTableRecord record in records)
			{
				try
				{
					if (checkError)
					{
						this.CheckRegistrationNo(record.RegistrationNoString, false);
						this.CheckGraphicName(record.GraphicName);
						Bitmap graphic = record.Graphic;
						if (graphic != null)
						{
							this.CheckGraphic(graphic, false);
						}
					}
					string[] recordData = record.GetCommandTabDelimitedFormatData(graphicTableInfo, encoding, returnCode);
					outputData.Add(recordData);
				}
				catch (Exception ex)
				{
					throw new TableFormatException(record, ex.Message, ex);
				}
			}

			return outputData;
		}

		/// <summary>
		/// テーブルのデータを出力するときに参照するデータをコマンド用バイト列より取得します。
		/// </summary>
		/// <param name="fixedCommandData">コマンド用バイト配列を指定します。</param>
		/// <param name="printerInfo">プリンタ情報を指定します。</param>
		/// <param name="inputDeviceInfo">入力デバイス情報を指定します。</param>
		/// <param name="graphicTableInfo">グラフィックテーブル情報を指定します。</param>
		/// <returns>出力データ。</returns>
		public static OutputData GetOutputDataFromFixedCommandData(byte[] fixedCommandData, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, InputDeviceGraphicTableInfo graphicTableInfo)
		{
			// Reverses the fixed-width header: 14 bytes of name decoded with the printer's
			// encoding (or the system default), then a 4-digit record count.
			Encoding encoding = printerInfo.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}
			OutputData outputData = new OutputData();
			int seekPos = 0;
			int nameLength = GraphicTable.OutputTableNameLengthMax;

			byte[] confirmName = new byte[nameLength];
			Array.Copy(fixedCommandData, seekPos, confirmName, 0, nameLength);
			string confirmNameString = encoding.GetString(confirmName);
			// Any NUL padding written by the fixed-width output is kept in the decoded name.
			outputData.TableName = confirmNameString;
			seekPos += nameLength;

			int lengthLength = GraphicTable.OutputDataCountLength;
			byte[] confirmLength = new byte[lengthLength];
			Array.Copy(fixedCommandData, seekPos, confirmLength, 0, lengthLength);
			string confirmLengthString = encoding.GetString(confirmLength);
			// int.Parse throws when the four count bytes are not digits; the input must also hold
			// at least 18 bytes for the two copies above.
			outputData.RecordCount = int.Parse(confirmLengthString, CultureInfo.InvariantCulture);
			seekPos += lengthLength;

			outputData.Records = new GraphicTableRecord.OutputData[outputData.RecordCount];
			// The remaining bytes are split evenly among the records: 318 bytes with a count of 3
			// leave 300, so each record slice is 100 bytes. A count of 0 skips the division and
			// yields an empty record array.
			int recordDataLength = outputData.RecordCount == 0 ? 0 : (fixedCommandData.Length - seekPos) / outputData.RecordCount;
			for (int i = 0; i < outputData.RecordCount; i++)
			{
				byte[] record = new byte[recordDataLength];
				Array.Copy(fixedCommandData, seekPos, record, 0, recordDataLength);
				outputData.Records[i] = GraphicTableRecord.GetOutputDataFromFixedCommandData(record, printerInfo, inputDeviceInfo, graphicTableInfo);
				seekPos += recordDataLength;
			}

			return outputData;
		}

		/// <summary>
		/// テーブルの内容をXML形式で取得します。
		/// </summary>
		/// <param name="tableNo">テーブル番号を指定します。</param>
		/// <param name="tableName">テーブル名を指定します。</param>
		/// <param name="registrationNoLength">登録No.のバイト数を指定します。</param>
		/// <param name="isEnableMasterEdit">マスタ編集の対象かどうかを指定します。</param>
		/// <param name="checkError">エラーチェックを行うかどうかを指定します。</param>
		/// <param name="returnCode">改行記号を指定します。</param>
		/// <param name="recordCount">テーブルのレコードの数を取得します。</param>
		/// <returns>テーブルデータの文字列。</returns>
		public override string GetCommandXmlFormatData(int tableNo, string tableName, int registrationNoLength, bool isEnableMasterEdit, bool checkError, char returnCode, out int recordCount)
		{
			// Filtering, the registration check and the count limit match the other command
			// outputs; rows here are in record number order.
			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.IsEmpty)
				{
					continue;
				}
				if (checkError)
				{
					if (record.IsEnabledRegistrationNo == false)
					{
						PropertyDescriptorCollection propDescCol = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
						PropertyDescriptor propDesc = propDescCol.Find("RegistrationNo", false);
						string parameterName = PropertyInputCheck.GetParameterName(propDesc);
						string errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError, parameterName);
						throw new InvalidOperationException(errorMessage);
					}
				}
				records.Add(record);
			}

			int recordCountMaximum = this.RecordCountMax;
			if (records.Count > recordCountMaximum)
			{
				// 各表のレコード数オーバーチェック
				string errorMessage = string.Format(ErrorMessage.TableRecordsTooMuch, recordCountMaximum);
				throw new InvalidOperationException(errorMessage);
			}
			records.Sort((x, y) => x.RecordNo - y.RecordNo);
			recordCount = records.Count;

			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			// graphicTableInfo is null when there is no input device info; it is only used to
			// resolve each graphic's output file path.
			InputDeviceGraphicTableInfo graphicTableInfo = inputDeviceInfo?.TableInfo.GetGraphicTable(this.LoadedTableNo);
			// Graphic paths under this base directory are written relative to it in each row's
			// graphicFileName element.
			string tableBaseDirectory = CommandOutputTable.GetTableOutputDirectory(string.Empty, string.Empty);
			string tableDirectory = tableBaseDirectory + Path.DirectorySeparatorChar.ToString();
			using (MemoryStream stream = new MemoryStream())
			{
				XmlWriterSettings settings = new XmlWriterSettings();
				// UTF-8 without a byte order mark; the buffer is decoded with Encoding.UTF8 at the
				// end to return a string.
				settings.Encoding = new UTF8Encoding(false);
				using (XmlWriter writer = XmlWriter.Create(stream, settings))
				{
					writer.WriteStartDocument();
					writer.WriteStartElement("table", "http://www.vendor.example/SmaPri/Table");
					// The finally blocks close the root and row elements even when a record fails,
					// so the writer stays balanced while the TableFormatException propagates.
					try
					{
						// xml:space=preserve marks whitespace in the table name and graphic names
						// as significant for readers of the document.
						writer.WriteAttributeString("xml", "space", null, "preserve");
						string idNumber = this.LoadedTableNo.ToString(CultureInfo.InvariantCulture);
						writer.WriteAttributeString("idNumber", idNumber);
						writer.WriteAttributeString("name", tableName);
						string registrationNumberLength = registrationNoLength.ToString(CultureInfo.InvariantCulture);
						writer.WriteAttributeString("registrationNumberLength", registrationNumberLength);
						// The master-edit attribute is written only when the device supports
						// master editing both in general and on the printing terminal.
						if (inputDeviceInfo != null && inputDeviceInfo.FormatInfo.EnableMasterEdit && inputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal)
						{
							string enableMasterEdit = isEnableMasterEdit.ToString(CultureInfo.InvariantCulture);
							writer.WriteAttributeString("IsEnableMasterEdit", enableMasterEdit);
						}
						writer.WriteAttributeString("version", "1.2");
						writer.WriteAttributeString("productName", Application.ProductName);
						writer.WriteAttributeString("productVersion", Application.ProductVersion);
						writer.WriteStartAttribute("creationTime");
						// creationTime is rebuilt from the date plus hours, minutes and seconds,
						// dropping fractions of a second, so 10:15:30.750 is written as 10:15:30.
						DateTime tempDate = DateTime.Now;
						TimeSpan tempTime = new TimeSpan(tempDate.Hour, tempDate.Minute, tempDate.Second);
						DateTime creationTime = tempDate.Date.Add(tempTime);
						writer.WriteValue(creationTime);
						writer.WriteEndAttribute();
						// WriteEndAttributeの前にWriteElementStringやWriteStartElement等を呼び出すと
						// 正しくXMLファイルが作成できなくなるので注意。

						foreach (GraphicTableRecord record in records)
						{
							try
							{
								if (checkError)
								{
									this.CheckRegistrationNo(record.RegistrationNoString, false);
									this.CheckGraphicName(record.GraphicName);
									Bitmap graphic = record.Graphic;
									if (graphic != null)
									{
										this.CheckGraphic(graphic, false);
									}
								}
								writer.WriteStartElement("row");
								try
								{
									writer.WriteStartElement("registrationNumber");
									writer.WriteValue(record.RegistrationNo);
									writer.WriteEndElement();
									writer.WriteElementString("value", record.GraphicName);
									// A path under the table output directory becomes relative to
									// it, so base/sub/a.bmp gives sub/a.bmp; a path elsewhere
									// keeps only its file name.
									string docPath = CommandOutputTableGraphic.GetOutputFile(string.Empty, string.Empty, record.RegistrationNo, graphicTableInfo);
									string docDir;
									if (docPath.StartsWith(tableDirectory))
									{
										docDir = docPath.Substring(tableDirectory.Length);
									}
									else
									{
										docDir = Path.GetFileName(docPath);
									}
									string directorySeparator = Path.DirectorySeparatorChar.ToString();
									// Separators are normalised to '/' so the stored value does
									// not depend on the platform's separator.
									if (directorySeparator != "/")
									{
										docDir = docDir.Replace(directorySeparator, "/");
									}
									writer.WriteElementString("graphicFileName", docDir);
								}
								finally
								{
									writer.WriteEndElement();
								}
							}
							catch (Exception ex)
							{
								throw new TableFormatException(record, ex.Message, ex);
							}
						}
					}
					finally
					{
						writer.WriteEndElement();
					}
					// Closing flushes the writer into the stream before the stream's bytes are
					// read below.
					writer.Close();
				}
				return Encoding.UTF8.GetString(stream.ToArray());
			}
		}

		/// <summary>
		/// 拡張ファイル形式のデータを取得します。
		/// </summary>
		/// <param name="encoding">文字エンコーディングを指定します。</param>
		/// <returns>拡張ファイル形式の内容。</returns>
		public override IList<string[]> GetExportFormatData(Encoding encoding)
		{
			// Non-empty records in record number order; unlike the command outputs there is no
			// header row, no registration check and no count limit.
			List<string[]> outputData = new List<string[]>();
			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.IsEmpty)
				{
					continue;
				}
				records.Add(record);
			}
			records.Sort((x, y) => x.RecordNo - y.RecordNo);
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			InputDeviceGraphicTableInfo graphicTableInfo = inputDeviceInfo.TableInfo.GetGraphicTable(this.LoadedTableNo);
			foreach (GraphicTableRecord record in records)
			{
				try
				{
					// Export rows always use '\n' as the line break inside fields, whatever the
					// caller's setting elsewhere.
					string[] recordData = record.GetExportFormatData(graphicTableInfo, encoding, '\n');
					outputData.Add(recordData);
				}
				catch (Exception ex)
				{
					throw new TableFormatException(record, ex.Message, ex);
				}
			}
			return outputData;
		}

		/// <summary>
		/// 任意のプリンタ情報で入力したテーブルを置き換えます。
		/// </summary>
		/// <param name="newDeviceInfo">プリンタ情報を指定します。</param>
		/// <returns>操作メッセージを取得します。</returns>
		public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
		{
			OperationMessageCollection operationMessages = new OperationMessageCollection();

			// The old device is looked up from the file's printer number and device type; the new
			// device must define this table number or the change is refused before anything is
			// modified.
			DeviceInfo oldDeviceInfo = DeviceInfo.GetDeviceInfo(this.mGraphicTableFile.PrinterNo, this.mGraphicTableFile.InputDeviceType);
			InputDeviceTableInfo oldDeviceTableInfo = oldDeviceInfo.InputDeviceInfo.TableInfo;
			InputDeviceTableInfo newDeviceTableInfo = newDeviceInfo.InputDeviceInfo.TableInfo;
			InputDeviceGraphicTableInfo newDeviceGraphicTableInfo = newDeviceTableInfo.GetGraphicTable(this.mGraphicTableFile.TableNo);

			// 情報の存在確認
			// ほとんど想定ケースがないので、例外でスルー
			if (newDeviceGraphicTableInfo == null)
			{
				throw new InvalidOperationException(ErrorMessage.NotSupportedTable);
			}

			// 変更後の機種定義が持つ入力情報に合せて文字を置き換える
			int graphicNameLengthMax = newDeviceGraphicTableInfo.GraphicNameLengthMax;
			// Every record's graphic name is trimmed in bytes to the new device's limit using the
			// new printer's TrimByte; images are left unchanged.
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				// 文字
				record.GraphicName = newDeviceInfo.PrinterInfo.TrimByte(record.GraphicName, graphicNameLengthMax, true);
				// 画像はそのまま
			}
			
			// The file is switched to the new printer and device before the base class performs
			// its part of the change, and the base class's messages become the returned messages.
			this.mGraphicTableFile.PrinterNo = newDeviceInfo.PrinterInfo.No;
			this.mGraphicTableFile.InputDeviceType = newDeviceInfo.InputDeviceInfo.DeviceTypeString;

			OperationMessageCollection baseOperationMessages = base.ChangePrinter(newDeviceInfo);
			if (baseOperationMessages != null)
			{
				operationMessages.AddRange(baseOperationMessages);
			}

			return operationMessages;
		}

		/// <summary>
		/// テーブル情報を生成します。
		/// </summary>
		/// <param name="relativePath">ファイル格納パスまたは取得した取得元ファイルの相対パスを指定します。</param>
		/// <param name="projectFinder">プロジェクトファインダを指定します。</param>
		/// <param name="readOnly">読み取り専用で開くかどうかを指定します。</param>
		/// <returns>テーブル情報。</returns>
		public static GraphicTable Open(string relativePath, ProjectItemFinder projectFinder, bool readOnly)
		{
			// Opens the file inside the project's archive and wraps it, so the constructor's
			// device-type filling and record conversion apply.
			GraphicTableFile graphicFile = GraphicTableFile.Open(relativePath, projectFinder.ProjectArchive, readOnly);
			GraphicTable table = new GraphicTable(graphicFile, projectFinder);
			return table;
		}

		/// <summary>
		/// 指定したパスからプロジェクトファインダで指定されたプロジェクトに対応するファイルを生成します。
		/// </summary>
		/// <param name="path">ファイルパスを指定します。</param>
		/// <param name="projectFinder">プロジェクトファインダを指定します。</param>
		/// <param name="readOnly">読み取り専用で開くかどうかを指定します。</param>
		/// <returns>ファイル情報。</returns>
		public static GraphicTable OpenFile(string path, ProjectItemFinder projectFinder, bool readOnly)
		{
			// Opens from a path with no archive, then attaches the project's archive so later
			// saves go into the project rather than back to the source path.
			GraphicTableFile graphicFile = GraphicTableFile.Open(path, null, readOnly);
			graphicFile.ProjectArchive = projectFinder.ProjectArchive;
			GraphicTable table = new GraphicTable(graphicFile, projectFinder);
			return table;
		}

		/// <summary>
		/// ソフト・ファームバージョン情報を比較をします。
		/// </summary>
		/// <param name="reset">比較結果の内容を初期化するかどうかを指定します。</param>
		/// <returns>0: 一致した場合, 1: ファームのバージョンスタンプが小さい場合, -1: ファームのバージョンスタンプが大きい場合</returns>
		public int CompareFileVersion(bool reset)
		{
			// The file does the version comparison; reset is passed through and nothing is cached
			// on the table.
			int result = mGraphicTableFile.CompareVersion(reset);
			return result;
		}

		/// <summary>
		/// エラー修正情報を取得します。
		/// </summary>
		/// <param name="reset">比較結果の内容を初期化するかどうかを指定します。</param>
		/// <returns>エラー修正ありの場合は true</returns>
		public bool GetErrorCorrected(bool reset)
		{
			// Also answered by the file; reset is passed through unchanged.
			bool errorCorrected = mGraphicTableFile.GetErrorCorrected(reset);
			return errorCorrected;
		}

		/// <summary>
		/// バックアップを保存します。
		/// </summary>
		/// <param name="projectArchive">プロジェクトアーカイブを指定します。</param>
		public void SaveBackup(ProjectArchive projectArchive)
		{
			// A backup is written only when something changed; records are copied into the file
			// first so the backup holds the current edits. Dirty flags are not cleared by a
			// backup.
			if (this.IsChanged)
			{
				SetGraphicTableFile();
				mGraphicTableFile.SaveBackup(projectArchive);
			}
		}

		/// <summary>
		/// 指定したパスにバックアップを保存します。
		/// </summary>
		/// <param name="projectArchive">プロジェクトアーカイブを指定します。</param>
		/// <param name="relativePath">パスを指定します。</param>
		public void SaveBackupAs(ProjectArchive projectArchive, string relativePath)
		{
			// Same as SaveBackup, but the backup goes to the given relative path in the given
			// archive.
			if (this.IsChanged)
			{
				SetGraphicTableFile();
				mGraphicTableFile.SaveBackupAs(projectArchive, relativePath);
			}
		}

		// =====================================================================
		// レコード処理
		// =====================================================================

		#region レコード処理

		#region データ取得

		/// <summary>
		/// レコード番号がレコードを取得します。
		/// </summary>
		/// <param name="recordNo">レコード番号を指定します。</param>
		/// <returns>該当レコード。</returns>
		public GraphicTableRecord GetRecord(int recordNo)
		{
			GraphicTableRecord record;
			// A missing record number is filled with a new blank record that is stored in the
			// dictionary, so a read can grow the table and raise MaxRecordNo.
			if (mRecords.ContainsKey(recordNo))
			{
				record = mRecords[recordNo];
			}
			else
			{
				record = new GraphicTableRecord(recordNo);
				mRecords[recordNo] = record;
			}
			return record;
		}

		#endregion // データ取得

		// ---------------------------------------------------------------------

		#region データ更新

		/// <summary>
		/// データを更新します。
		/// </summary>
		/// <param name="record">レコードを指定します。</param>
		/// <param name="selectedCell">選択セルを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public void SetRecord(GraphicTableRecord record, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			// Every mutating method here pairs StartTransaction with CommitTransaction in a
			// finally block, so the transaction is committed even if a command throws. The
			// selection and sort states stored on it come back to the caller from Undo and Redo.
			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				GraphicTableSetRecordCommand command = new GraphicTableSetRecordCommand(mRecords, record);
				// Only a true result marks the table dirty, so a command that changes nothing
				// leaves IsChanged as it was.
				bool isChanged = undoTransaction.ExecuteCommand(command);
				if (isChanged)
				{
					mIsChanged = true;
				}
				undoTransaction.SelectedCell = selectedCell;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		/// <summary>
		/// データを更新します。
		/// </summary>
		/// <param name="records">レコードのリストを指定します。</param>
		/// <param name="selectedRows">選択行のリストを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public void SetRecord(IList<GraphicTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// All records go into one transaction, so a single Undo reverts the whole batch.
				foreach (GraphicTableRecord record in records)
				{
					GraphicTableSetRecordCommand command = new GraphicTableSetRecordCommand(mRecords, record);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}
				undoTransaction.SelectedRows = selectedRows;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		#endregion // データ更新

		// ---------------------------------------------------------------------

		#region 行挿入・削除・クリア

		/// <summary>
		/// 行を挿入します。
		/// </summary>
		/// <param name="records">挿入するレコードのリストを指定します。</param>
		/// <param name="selectedRows">選択行のリストを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public void InsertRecords(IList<GraphicTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// The whole list is handed to a single insert command, which works directly on
				// mRecords.
				GraphicTableInsertRecordsCommand command = new GraphicTableInsertRecordsCommand(mRecords, records);
				bool isChanged = undoTransaction.ExecuteCommand(command);
				if (isChanged)
				{
					mIsChanged = true;
				}
				undoTransaction.SelectedRows = selectedRows;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		/// <summary>
		/// 行を削除します。
		/// </summary>
		/// <param name="records">削除するレコードのリストを指定します。</param>
		/// <param name="selectedRows">選択行のリストを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public void DeleteRecords(IList<GraphicTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// One delete command per record, all inside one transaction.
				foreach (GraphicTableRecord record in records)
				{
					GraphicTableDeleteRecordCommand command = new GraphicTableDeleteRecordCommand(mRecords, record);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}
				undoTransaction.SelectedRows = selectedRows;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		/// <summary>
		/// 指定したレコードをテーブルから完全に削除します。
		/// </summary>
		/// <param name="records">レコードのリストを指定します。</param>
		/// <param name="selectedRows">選択行のリストを指定します。</param>
		public void RemoveRecords(IList<GraphicTableRecord> records, IList<DataGridViewRow> selectedRows)
		{
			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// Uses the remove command rather than the delete command of DeleteRecords, and
				// records only the selected rows, with no sort state, on the transaction.
				GraphicTableRemoveRecordsCommand command = new GraphicTableRemoveRecordsCommand(mRecords, records);
				bool isChanged = undoTransaction.ExecuteCommand(command);
				if (isChanged)
				{
					mIsChanged = true;
				}
				undoTransaction.SelectedRows = selectedRows;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		/// <summary>
		/// 行をクリアします。
		/// </summary>
		/// <param name="records">削除するレコードのリストを指定します。</param>
		/// <param name="selectedRows">選択行のリストを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public void ClearRecords(IList<GraphicTableRecord> records, IList<DataGridViewRow> selectedRows, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// Uses the same delete command as DeleteRecords, one per record, inside one
				// transaction.
				foreach (GraphicTableRecord record in records)
				{
					GraphicTableDeleteRecordCommand command = new GraphicTableDeleteRecordCommand(mRecords, record);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}
				undoTransaction.SelectedRows = selectedRows;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		#endregion // 行挿入・削除・クリア

		// ---------------------------------------------------------------------

		#region 行ソート

		/// <summary>
		/// 行をソートします。
		/// </summary>
		/// <param name="sortTarget">ソート項目を指定します。</param>
		/// <param name="sortOrder">ソート順を指定します。</param>
		/// <param name="selectedCell">選択セルを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public void Sort(SortTargets sortTarget, SortOrder sortOrder, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			// Only non-empty records take part; blank ones disappear when the table is rebuilt
			// below.
			List<GraphicTableRecord> records = new List<GraphicTableRecord>();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (record.IsEmpty == false)
				{
					records.Add(record);
				}
			}
			GraphicTableRecordComparer comparer = new GraphicTableRecordComparer(sortTarget, sortOrder);
			records.Sort(comparer);
			List<GraphicTableRecord> sortedRecords = new List<GraphicTableRecord>();
			// Sorted records are copied with new numbers 1..n, closing any gaps: records 3 'B' and
			// 5 'A', with a comparer that puts 'A' first, become 1 'A' and 2 'B'.
			for (int i = 0, count = records.Count; i < count; i++)
			{
				GraphicTableRecord oldRecord = records[i];
				GraphicTableRecord newRecord = new GraphicTableRecord(i + 1, oldRecord);
				sortedRecords.Add(newRecord);
			}

			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// 元のデータを削除
				Dictionary<int, GraphicTableRecord>.ValueCollection tempValues = mRecords.Values;
				// Values are copied to an array first because the delete commands modify mRecords,
				// and the live value collection cannot be enumerated while it changes.
				GraphicTableRecord[] deleteRecordArray = new GraphicTableRecord[tempValues.Count];
				tempValues.CopyTo(deleteRecordArray, 0);
				foreach (GraphicTableRecord record in deleteRecordArray)
				{
					GraphicTableDeleteRecordCommand command = new GraphicTableDeleteRecordCommand(mRecords, record);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}
				// 新しいデータを追加
				foreach (GraphicTableRecord record in sortedRecords)
				{
					// Deletes and sets share one transaction, so a single Undo restores the
					// original numbering and contents.
					GraphicTableSetRecordCommand command = new GraphicTableSetRecordCommand(mRecords, record);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}
				undoTransaction.SelectedCell = selectedCell;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
		}

		#endregion // 行ソート

		#endregion // レコード処理

		// =====================================================================
		// インポート・エクスポート処理
		// =====================================================================

		#region インポート・エクスポート処理

		/// <summary>
		/// テーブルをファイルに出力します。
		/// </summary>
		/// <param name="filePath">出力先のファイルパスを指定します。</param>
		/// <param name="tableName">テーブル名を指定します。</param>
		public void Export(string filePath, string tableName)
		{
			// A path recognised as a graphic table file is written as a table file through a
			// temporary project archive; any other path becomes delimited text plus a folder of
			// BMP images.
			PathUtils pathUtils = PathUtils.Default;
			PathUtils.FileTypes filePathType = pathUtils.GetReadableFileType(filePath);
			if (filePathType == PathUtils.FileTypes.GraphicTable)
			{
				using (ProjectArchive projectArchive = new ProjectArchive())
				{
					// Records are copied into the file before the backup is written to the target
					// path and the temporary archive is saved.
					this.SetGraphicTableFile();
					mGraphicTableFile.SaveBackupAs(projectArchive, filePath);
					projectArchive.Save(string.Empty);
				}
			}
			else
			{
				// Text export uses the system default encoding both to format the rows and to
				// write the file.
				IList<string[]> recordsData = this.GetExportFormatData(Encoding.Default);

				using (TextFieldWriter writer = new TextFieldWriter(filePath, Encoding.Default))
				{
					string extension = Path.GetExtension(filePath);
					// A .csv extension, compared without case, selects commas; any other extension
					// selects tabs. Import makes the same choice when reading.
					if (string.Compare(extension, ".csv", StringComparison.OrdinalIgnoreCase) == 0)
					{
						writer.Delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Comma, true);
					}
					else
					{
						writer.Delimiter = DelimiterTypeConverter.ConvertToString(DelimiterTypes.Tab, true);
					}
					writer.LineBreak = true;
					writer.WriteFields(recordsData);
				}
				// Images go to a folder beside the text file: data\tbl.csv gives data\tbl.files,
				// while the designer tool type always uses a folder named Graphic.files. Import
				// looks in the same folder for missing images.
				string imageDir = string.Empty;
				// グラフィックを出力
				if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
				{
					// 新ソフトの場合、エクスポートしたフォルダの中にエクスポートしたCSVファイル名＋".files"で画像を出力する
					// （この場合は、変更できないように固定にしてください）
					imageDir = GetExportedBitmapDirectoryPathElabe(filePath);
				}
				else
				{
					imageDir = GetExportedBitmapDirectoryPath(filePath);
				}

				if (Directory.Exists(imageDir) == false)
				{
					Directory.CreateDirectory(imageDir);
				}
				// Every record holding a bitmap is saved as BMP under the file name that record
				// reports for the active tool type, overwriting any file of that name.
				foreach (GraphicTableRecord record in mRecords.Values)
				{
					Bitmap graphic = record.Graphic;
					if (graphic != null)
					{
						string exportedFile = string.Empty;
						if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
						{
							exportedFile = Path.Combine(imageDir, record.ExportedBitmapFileNameElabe);
						}
						else
						{
							exportedFile = Path.Combine(imageDir, record.ExportedBitmapFileName);
						}
						graphic.Save(exportedFile, ImageFormat.Bmp);
					}
				}
			}
		}

		/// <summary>
		/// テーブルを読み込みます。取り込んだ値が適正ではない場合があった場合にはインポート例外を返します。
		/// </summary>
		/// <param name="filePath">ファイルパスを指定します。</param>
		/// <param name="existingDataHandling">取り込み時に既存データの取扱方法を指定します。</param>
		/// <param name="selectedCell">選択セルを指定します。</param>
		/// <param name="oldSortState">以前のソート状態を指定します。</param>
		/// <param name="newSortState">更新後のソート状態を指定します。</param>
		public TableImportException Import(string filePath, ExistingDataHandlingType existingDataHandling, DataGridViewCell selectedCell, DataGridViewSortState oldSortState, DataGridViewSortState newSortState)
		{
			// Everything below runs inside one outer undo transaction, committed in the finally
			// block even when loading fails.
			IList<TableImportException> importExceptions = new List<TableImportException>();

			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				PathUtils pathUtils = PathUtils.Default;
				PathUtils.FileTypes filePathType = pathUtils.GetReadableFileType(filePath);
				// A graphic table file is opened read-only and its records are merged; no image
				// folder is passed, so images come only from the file itself.
				if (filePathType == PathUtils.FileTypes.GraphicTable)
				{
					using (ProjectArchive projectArchive = new ProjectArchive())
					{
						// The temporary table is closed in the finally block before the using
						// block disposes the temporary archive.
						GraphicTableFile graphicFile = GraphicTableFile.Open(filePath, projectArchive, true);
						GraphicTable table = new GraphicTable(graphicFile, this.ProjectFinder);
						try
						{
							importExceptions = this.Import(table.mRecords.Values, existingDataHandling, null);
						}
						finally
						{
							table.Close();
						}
					}
				}
				else
				{
					// 枠線の有無を判定するためにフィールド数を調べる
					DelimiterTypes delimiterType;
					string extension = Path.GetExtension(filePath);
					if (string.Compare(extension, ".csv", StringComparison.OrdinalIgnoreCase) == 0)
					{
						delimiterType = DelimiterTypes.Comma;
					}
					else
					{
						delimiterType = DelimiterTypes.Tab;
					}
					// A blank probe table with one record is rendered as CSV without checks to
					// learn how many fields the header row and a record row have.
					GraphicTable table = new GraphicTable(this.LoadedTableNo, this.ProjectFinder, false);
					GraphicTableRecord firstRecord = table.GetRecord(1);
					// The probe record is given a registration number before rendering, so its row
					// is formatted like a real record.
					firstRecord.RegistrationNoString = "0";
					int recordCount;
					IList<string[]> firstRecordData = table.GetCommandCsvFormatData(string.Empty, false, '\n', out recordCount);
					IList<string[]> validRows = new List<string[]>();
					using (TextFieldParser parser = new TextFieldParser(filePath, Encoding.Default))
					{
						parser.TrimWhiteSpace = false;
						parser.TextFieldType = FieldType.Delimited;
						string delimiter = DelimiterTypeConverter.ConvertToString(delimiterType, true);
						parser.SetDelimiters(delimiter);
						// Only the first two rows are read for the comparison; a parse error there
						// is reported as a load failure.
						while (parser.EndOfData == false && validRows.Count < 2)
						{
							try
							{
								string[] fields = parser.ReadFields();
								validRows.Add(fields);
							}
							catch (Exception)
							{
								throw new ArgumentException(ErrorMessage.FailedToLoadFile);
							}
						}
					}
					bool skipFirstRow = false;
					// The first row is taken as a header when its field count equals the probe
					// header's, unless a second row's count differs from the probe record row's.
					// With probe widths 3 and 5, file rows of 3 and 5 fields skip the first row;
					// rows of 3 and 3 do not.
					if (firstRecordData.Count >= 1 && validRows.Count >= 1 && firstRecordData[0].Length == validRows[0].Length)
					{
						skipFirstRow = true;
					}
					if (skipFirstRow == true && firstRecordData.Count >= 2 && validRows.Count >= 2 && firstRecordData[1].Length != validRows[1].Length)
					{
						skipFirstRow = false;
					}

					using (TextFieldParser parser = new TextFieldParser(filePath, Encoding.Default))
					{
						parser.TrimWhiteSpace = false;
						parser.TextFieldType = FieldType.Delimited;
						string delimiter = DelimiterTypeConverter.ConvertToString(delimiterType, true);
						parser.SetDelimiters(delimiter);

						// 枠線を含んでいる場合は1行目を削除
						if (skipFirstRow == true)
						{
							// The file is reopened so the header row can be skipped from the
							// start.
							parser.ReadFields();
						}

						try
						{
							List<GraphicTableRecord> importedRecords = new List<GraphicTableRecord>();
							while (parser.EndOfData == false)
							{
								string[] fields = parser.ReadFields();
								// Imported records are numbered from 1 in file order; the same
								// header flag also selects the alternate field layout in
								// CreateTableRecord.
								GraphicTableRecord record = this.CreateTableRecord(importedRecords.Count, fields, skipFirstRow);
								importedRecords.Add(record);
							}
							string graphicDirectory = string.Empty;
							if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
							{
								graphicDirectory = GetExportedBitmapDirectoryPathElabe(filePath);
							}
							else
							{
								graphicDirectory = GetExportedBitmapDirectoryPath(filePath);
							}
							importExceptions = this.Import(importedRecords, existingDataHandling, graphicDirectory);
						}
						catch (Exception)
						{
							// Any failure while reading or merging is reported as the same
							// load-failure ArgumentException, and the original exception is not
							// attached.
							throw new ArgumentException(ErrorMessage.FailedToLoadFile);
						}
					}
				}

				undoTransaction.SelectedCell = selectedCell;
				undoTransaction.OldSortState = oldSortState;
				undoTransaction.NewSortState = newSortState;
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
			TableImportException importException;
			// Warnings are combined: none gives null, one is returned as it is, and several are
			// gathered into a new TableImportException.
			if (importExceptions.Count == 0)
			{
				importException = null;
			}
			else if (importExceptions.Count == 1)
			{
				importException = importExceptions[0];
			}
			else
			{
				importException = new TableImportException();
				foreach (TableImportException oneException in importExceptions)
				{
					importException.Add(oneException);
				}
			}

			return importException;
		}

		/// <summary>
		/// 取り込んだエクセルに対して、取り込みデータ正当性チェック処理を実施し、レコードの入力を行います。
		/// 取り込んだエクセル側で正しくないデータがあった場合には、正常なレコードに上書きして取り込みました。 
		/// </summary>
		/// <param name="importedRecords">入力データ一覧を指定します。</param>
		/// <param name="existingDataHandling">既存データ処理方法を指定します。</param>
		/// <param name="graphicDirectory">グラフィック配置ディレクトリを指定します。</param>
		/// <returns>取り込んだ値が適正ではない場合があった場合にはインポート例外を返します。</returns>
		private IList<TableImportException> Import(ICollection<GraphicTableRecord> importedRecords, ExistingDataHandlingType existingDataHandling, string graphicDirectory)
		{
			// The merge runs in its own transaction, started while the caller's transaction is
			// still open.
			IList<TableImportException> importExceptions = new List<TableImportException>();

			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// Overwrite first removes every existing record through an undoable command;
				// Update keeps them and merges the imported records in.
				if (existingDataHandling == ExistingDataHandlingType.Overwrite)
				{
					GraphicTableRemoveRecordsCommand command = new GraphicTableRemoveRecordsCommand(mRecords, mRecords.Values);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}

				// 現データの有効なレコードを取得
				IDictionary<int, GraphicTableRecord> currentRecords = this.GetValidTableRecord(mRecords.Values);
				// 取り込んだ対象となるデータのうち有効なレコードを取得
				IDictionary<int, GraphicTableRecord> importRecords = this.GetValidTableRecord(importedRecords);

				// Maps each uniquely registered imported record back to its registration number;
				// records without an enabled number or with a repeated one are absent here and are
				// always added as new.
				Dictionary<GraphicTableRecord, int> reverseDictionary = new Dictionary<GraphicTableRecord, int>();
				foreach (int recordNo in importRecords.Keys)
				{
					reverseDictionary[importRecords[recordNo]] = recordNo;
				}

				// Finds the last non-empty record number by scanning down from MaxRecordNo;
				// GetRecord inserts blank entries for any gaps it passes. New records are appended
				// after it, so with last non-empty record 4 two new records become 5 and 6.
				int maxRecordNo = 0;
				for (int i = MaxRecordNo; i > 0; i--)
				{
					GraphicTableRecord record = GetRecord(i);
					if (record.IsEmpty == false)
					{
						maxRecordNo = record.RecordNo;
						break;
					}
				}

				bool recordAdded = false;
				foreach (GraphicTableRecord record in importedRecords)
				{
					GraphicTableRecord oldRecord;
					int recordNo;
					// An imported record replaces an existing one only when its registration
					// number is unique both in the import and in the current table.
					if (reverseDictionary.ContainsKey(record))
					{
						recordNo = reverseDictionary[record];
						if (currentRecords.ContainsKey(recordNo))
						{
							oldRecord = currentRecords[recordNo];
						}
						else
						{
							oldRecord = null;
						}
					}
					else
					{
						oldRecord = null;
					}
					GraphicTableRecord newRecord;
					if (oldRecord == null)
					{
						// 新規データの場合、末尾に追加
						maxRecordNo++;
						newRecord = new GraphicTableRecord(maxRecordNo, record);
						recordAdded = true;
					}
					else
					{
						// 既存データで同じ登録No、グラフィック、グラフィック名であれば挿入せず
						bool equalRecord = true;
						// A matched record is skipped when its name and graphic equal the existing
						// record's; a missing graphic is first loaded from the image folder, and
						// any load error counts as a difference.
						if (record.GraphicName != oldRecord.GraphicName)
						{
							equalRecord = false;
						}
						try
						{
							if (record.Graphic == null && !string.IsNullOrEmpty(graphicDirectory))
							{
								// グラフィックフォルダを調べる
								string graphicPath = string.Empty;
								if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
								{
									graphicPath = Path.Combine(graphicDirectory, record.ExportedBitmapFileNameElabe);
								}
								else
								{
									graphicPath = Path.Combine(graphicDirectory, record.ExportedBitmapFileName);
								}
								if (File.Exists(graphicPath))
								{
									using (Bitmap bitmap = new Bitmap(graphicPath))
									{
										record.Graphic = bitmap;
									}
								}
							}
							// Bitmaps are compared with !=, so the test is whether both sides
							// refer to the same Bitmap object.
							if (record.Graphic != oldRecord.Graphic)
							{
								equalRecord = false;
							}
						}
						catch
						{
							equalRecord = false;
						}
						if (equalRecord)
						{
							newRecord = null;
						}
						else
						{
							// A changed record keeps the existing record number, so setting it
							// overwrites that entry in place.
							newRecord = new GraphicTableRecord(oldRecord.RecordNo, record);
						}
					}
					if (newRecord != null)
					{
						// Each new or changed record is checked and set in its own transaction;
						// its warnings are collected instead of stopping the import.
						TableImportException importException = this.Import(newRecord, graphicDirectory);
						if (importException != null)
						{
							importExceptions.Add(importException);
						}
					}
				}

				// 現データで空きになっているレコードを削除
				if (existingDataHandling == ExistingDataHandlingType.Update && recordAdded)
				{
					// In Update mode, once records have been appended, blank records, including
					// those GetRecord added during the scan, are removed with one undoable
					// command.
					ICollection<GraphicTableRecord> emptyRecords = new List<GraphicTableRecord>();
					foreach (GraphicTableRecord record in mRecords.Values)
					{
						if (record.IsEmpty)
						{
							emptyRecords.Add(record);
						}
					}

					GraphicTableRemoveRecordsCommand command = new GraphicTableRemoveRecordsCommand(mRecords, emptyRecords);
					bool isChanged = undoTransaction.ExecuteCommand(command);
					if (isChanged)
					{
						mIsChanged = true;
					}
				}
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}

			return importExceptions;
		}

		/// <summary>
		/// テーブルレコードをインポートします。
		/// </summary>
		/// <param name="record">レコード情報を指定します。</param>
		/// <param name="graphicDirectory">グラフィック配置ディレクトリを指定します。</param>
		private TableImportException Import(GraphicTableRecord record, string graphicDirectory)
		{
			IList<TableImportException> importExceptions = new List<TableImportException>();

			// Checks and corrects one record before storing it: an invalid registration number is
			// cleared with a warning, an over-long name is trimmed, and a missing graphic is
			// loaded from the image folder.
			int tableNo = this.LoadedTableNo;
			InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
			InputDeviceTableInfo inputDeviceTableInfo = inputDeviceInfo.TableInfo;
			InputDeviceGraphicTableInfo createItemInfoTable = inputDeviceTableInfo.GetGraphicTable(tableNo);

			if (record.IsEnabledRegistrationNo)
			{
				try
				{
					int tableRecordNo = record.RegistrationNo;
					string strTableRecordNo = tableRecordNo.ToString(CultureInfo.InvariantCulture);
					int checkMinLength = inputDeviceTableInfo.GetRecordNoMin(tableNo);
					int checkMaxLength = inputDeviceTableInfo.RecordNoDigit;
					// Registration numbers not above the table's minimum, or with more digits than
					// RecordNoDigit, are cleared. With a minimum of 0 and 3 digits, 0 and 1234 are
					// cleared while 999 is kept.
					if (tableRecordNo <= checkMinLength)
					{
						record.RegistrationNoString = string.Empty;
						TableImportException importException = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport);
						importExceptions.Add(importException);
					}
					else if (strTableRecordNo.Length > checkMaxLength)
					{
						record.RegistrationNoString = string.Empty;
						TableImportException importException = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport);
						importExceptions.Add(importException);
					}
				}
				catch (Exception ex)
				{
					// Any exception from these checks also clears the number, with a warning that
					// carries the exception.
					record.RegistrationNoString = string.Empty;
					TableImportException importException = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport, ex);
					importExceptions.Add(importException);
				}
			}
			else
			{
				// A record without an enabled registration number is still stored, with a warning
				// only.
				TableImportException importException = new TableImportException(record.RecordNo, MessageSeverity.Warning, ErrorMessage.InvalidTableNoImport);
				importExceptions.Add(importException);
			}

			PrinterInfo printerInfo = this.PrinterInfo;
			Encoding encoding = printerInfo?.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}
			// グラフィック名チェック
			string graphicName = record.GraphicName;
			int graphicNameLengthMax = createItemInfoTable.GraphicNameLengthMax;
			// A name over the byte limit is trimmed to it, so 20 bytes with a limit of 16 become
			// 16, and the warning states the limit.
			if (encoding.GetByteCount(graphicName) > graphicNameLengthMax)
			{
				graphicName = printerInfo.TrimByte(graphicName, graphicNameLengthMax, false);
				string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InvalidTableValue, graphicNameLengthMax);
				TableImportException importException = new TableImportException(record.RecordNo, MessageSeverity.Warning, message);
				importExceptions.Add(importException);
			}
			record.GraphicName = graphicName;

			// グラフィック
			try
			{
				// Only looked up when the record has no bitmap and a folder was given; a missing
				// file is ignored silently, and a load error becomes a warning.
				if (record.Graphic == null && !string.IsNullOrEmpty(graphicDirectory))
				{
					// グラフィックフォルダを調べる
					string graphicPath = string.Empty;
					if (LibraryConfiguration.Default.ToolType == ToolTypes.ELabeDesigner)
					{
						graphicPath = Path.Combine(graphicDirectory, record.ExportedBitmapFileNameElabe);
					}
					else
					{
						graphicPath = Path.Combine(graphicDirectory, record.ExportedBitmapFileName);
					}
					if (File.Exists(graphicPath))
					{
						using (Bitmap bitmap = new Bitmap(graphicPath))
						{
							record.Graphic = bitmap;
						}
					}
				}
			}
			catch (Exception ex)
			{
				TableImportException importException = new TableImportException(record.RecordNo, MessageSeverity.Warning, ex.Message, ex);
				importExceptions.Add(importException);
			}

			GraphicTableUndoManager undoManager = this.UndoManager;
			GraphicTableUndoTransaction undoTransaction = undoManager.StartTransaction();
			try
			{
				// The corrected record is stored even when warnings were raised for it.
				GraphicTableSetRecordCommand command = new GraphicTableSetRecordCommand(mRecords, record);
				bool isChanged = undoTransaction.ExecuteCommand(command);
				if (isChanged)
				{
					mIsChanged = true;
				}
			}
			finally
			{
				undoManager.CommitTransaction(undoTransaction);
			}
			TableImportException importException2;
			if (importExceptions.Count == 0)
			{
				importException2 = null;
			}
			else if (importExceptions.Count == 1)
			{
				importException2 = importExceptions[0];
			}
			else
			{
				importException2 = new TableImportException();
				foreach (TableImportException oneException in importExceptions)
				{
					importException2.Add(oneException);
				}
			}
			return importException2;
		}

		/// <summary>
		/// テーブルレコードのデータをフィールドから読み込む。
		/// </summary>
		/// <param name="rowIndex">行数を指定します。</param>
		/// <param name="fields">フィールドデータを指定します。</param>
		/// <param name="skplFormat">SKPL形式かどうかを指定します。</param>
		/// <returns>取得したレコードデータ。</returns>
		private GraphicTableRecord CreateTableRecord(int rowIndex, string[] fields, bool skplFormat)
		{
			GraphicTableRecord record;
			// In the alternate layout the first field is kept and then every second field from
			// index 2: fields a,b,c,d,e give a,c,e, and a,b,c,d give a,c. Otherwise all fields
			// pass through unchanged. The record number is rowIndex + 1.
			if (skplFormat)
			{
				int count;
				string[] tableData;
				if (fields.Length >= 1)
				{
					count = Math.Max((fields.Length - 1) / 2, 0);
					tableData = new string[count + 1];
					tableData[0] = fields[0];
				}
				else
				{
					count = 0;
					tableData = new string[0];
				}
				for (int colIndex = 0; colIndex < count; colIndex++)
				{
					tableData[colIndex + 1] = fields[colIndex * 2 + 2];
				}
				record = new GraphicTableRecord(rowIndex + 1, tableData);
			}
			else
			{
				record = new GraphicTableRecord(rowIndex + 1, fields);
			}
			return record;
		}

		/// <summary>
		/// 有効な登録Noのレコードを取得します（同一登録Noが複数存在する場合はそのレコードを除外します）。
		/// </summary>
		/// <param name="records">レコードを指定します。</param>
		/// <returns>レコードのリスト。</returns>
		private IDictionary<int, GraphicTableRecord> GetValidTableRecord(ICollection<GraphicTableRecord> records)
		{
			// Returns records whose enabled registration number occurs exactly once, keyed by that
			// number. On a second occurrence the number moves to the excluded set, so later
			// occurrences are ignored too: registrations 5, 7, 5, 5 leave only 7.
			Dictionary<int, GraphicTableRecord> validRecords = new Dictionary<int, GraphicTableRecord>();
			Dictionary<int, GraphicTableRecord> unvalidRecord = new Dictionary<int, GraphicTableRecord>();
			foreach (GraphicTableRecord record in records)
			{
				if (record.IsEnabledRegistrationNo)
				{
					int registrationNo = record.RegistrationNo;
					if (unvalidRecord.ContainsKey(registrationNo) == false)
					{
						if (validRecords.ContainsKey(registrationNo))
						{
							validRecords.Remove(registrationNo);
							unvalidRecord[registrationNo] = record;
						}
						else
						{
							validRecords[registrationNo] = record;
						}
					}
				}
			}
			return validRecords;
		}

		#endregion // インポート・エクスポート処理

		// =====================================================================
		// アンドゥ・リドゥ処理
		// =====================================================================

		#region アンドゥ・リドゥ処理

		/// <summary>
		/// 最後の Undo 操作を取り消します。
		/// </summary>
		public GraphicTableUndoTransaction Undo()
		{
			// Returns the undone transaction with its stored selection and sort states, or null
			// when the manager returns nothing or a transaction of another type.
			UndoTransaction transaction = this.UndoManager.Undo();
			GraphicTableUndoTransaction needTransaction = transaction as GraphicTableUndoTransaction;
			return needTransaction;
		}

		/// <summary>
		/// 取り消しを行った Undo 操作をやり直します。
		/// </summary>
		public GraphicTableUndoTransaction Redo()
		{
			// Mirrors Undo: the redone transaction is returned only when it is a graphic table
			// transaction, otherwise null.
			UndoTransaction transaction = this.UndoManager.Redo();
			GraphicTableUndoTransaction needTransaction = transaction as GraphicTableUndoTransaction;
			return needTransaction;
		}

		#endregion // アンドゥ・リドゥ処理

		// =====================================================================
		// 入力項目のチェック
		// =====================================================================

		#region 入力項目のチェック

		/// <summary>
		/// グラフィック名をチェックします。
		/// </summary>
		/// <param name="inputValue">入力値</param>
		public void CheckGraphicName(string inputValue)
		{
			// Hands the record type's GraphicName property descriptor, the table number and the
			// printer and device info to the shared checker; the command outputs wrap whatever it
			// throws in a TableFormatException.
			PropertyDescriptorCollection propDescCol = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
			PropertyDescriptor propDesc = propDescCol.Find("GraphicName", false);
			PropertyInputCheck.CheckInputTableGraphicName(inputValue, this.LoadedTableNo, this.PrinterInfo, this.InputDeviceInfo, propDesc);
		}

		/// <summary>
		/// 画像のサイズをチェックします。
		/// </summary>
		/// <param name="inputValue">入力値</param>
		/// <param name="minimumSizeCheck">最小値チェックを行うかどうかを指定します。</param>
		public void CheckGraphic(Bitmap inputValue, bool minimumSizeCheck)
		{
			// The command outputs call this with minimumSizeCheck false, so the minimum-size part
			// of the check is not applied there.
			PropertyDescriptorCollection propDescCol = TypeDescriptor.GetProperties(typeof(GraphicTableRecord));
			PropertyDescriptor propDesc = propDescCol.Find("Graphic", false);
			PropertyInputCheck.CheckInputTableGraphic(inputValue, this.LoadedTableNo, this.InputDeviceInfo, minimumSizeCheck, propDesc);
		}

		#endregion // 入力項目のチェック

		// =====================================================================

		#region プライベートメソッド

		/// <summary>
		/// グラフィックテーブルファイルのレコード情報を設定します。
		/// </summary>
		public void SetGraphicTableFile()
		{
			// Rebuilds the file's record list from scratch so deleted records vanish from it;
			// blank records are left out, and each remaining record writes itself into the file.
			this.mGraphicTableFile.Records.Clear();
			foreach (GraphicTableRecord record in mRecords.Values)
			{
				if (!record.IsEmpty)
				{
					record.SetGraphicTableFile(this.mGraphicTableFile);
				}
			}
		}

		/// <summary>
		/// エクスポートビットマップディレクトリパスを取得します。
		/// </summary>
		/// <param name="exportedFileName">エクスポート先のファイル名を指定します。</param>
		/// <returns>ビットマップファイルの出力ディレクトリを返します。</returns>
		public static string GetExportedBitmapDirectoryPath(string exportedFileName)
		{
			// The folder sits beside the exported file and is named after it without extension
			// plus .files, so data\tbl.csv gives data\tbl.files.
			string directory = Path.GetDirectoryName(exportedFileName);
			string simpleFileName = Path.GetFileNameWithoutExtension(exportedFileName);
			string imageDirName = simpleFileName + ".files";
			string imageDir = Path.Combine(directory, imageDirName);
			return imageDir;
		}

		/// <summary>
		/// エクスポートビットマップディレクトリパスを取得します。
		/// </summary>
		/// <param name="exportedFileName">エクスポート先のファイル名を指定します。</param>
		/// <returns>ビットマップファイルの出力ディレクトリを返します。</returns>
		public static string GetExportedBitmapDirectoryPathElabe(string exportedFileName)
		{
			// Always uses the fixed folder name Graphic.files beside the exported file, whatever
			// that file is called.
			string directory = Path.GetDirectoryName(exportedFileName);
			string simpleFileName = "Graphic";
			string imageDirName = simpleFileName + ".files";
			string imageDir = Path.Combine(directory, imageDirName);
			return imageDir;
		}
		#endregion // プライベートメソッド

		// =====================================================================

		#region デフォルト値取得

		/// <summary>
		/// デフォルトレコードを設定します。
		/// </summary>
		private void SetDefaultRecord()
		{
			// Replacing existing records counts as a change; an already empty table is marked
			// changed only when a default record is actually added.
			if (mRecords.Count > 0)
			{
				mIsChanged = true;
			}
			mRecords.Clear();

			// Without printer info the table is left empty.
			PrinterInfo printerInfo = this.PrinterInfo;
			if (printerInfo == null)
			{
				return;
			}
			IList<PrinterGraphicTableDefaultRecordInfo> defaultRecordInfos = printerInfo.GraphicInfo.GraphicTableDefaultRecords;
			// Record numbers follow list positions, so a null entry leaves a gap: entries A, null,
			// C become records 1 and 3. An entry whose bitmap cannot be loaded, or that fails in
			// any other way, is skipped silently.
			for (int i = 0, count = defaultRecordInfos.Count; i < count; i++)
			{
				PrinterGraphicTableDefaultRecordInfo defaultRecordInfo = defaultRecordInfos[i];
				if (defaultRecordInfo != null)
				{
					try
					{
						GraphicTableRecord record = new GraphicTableRecord(i + 1);
						record.RegistrationNoString = defaultRecordInfo.RegistrationNo.ToString(CultureInfo.InvariantCulture);
						record.GraphicName = defaultRecordInfo.GraphicName;
						record.Graphic = new Bitmap(defaultRecordInfo.GraphicPath);
						mRecords[record.RecordNo] = record;
						mIsChanged = true;
					}
					catch
					{
					}
				}
			}
		}

		#endregion // デフォルト値取得

		/// <summary>
		/// テーブルのデータを出力するときに参照するデータを表します。
		/// </summary>
		public struct OutputData
		{
			/// <summary>
			/// テーブル名を取得・設定します。
			/// </summary>
			public string TableName;

			/// <summary>
			/// レコード数を取得・設定します。
			/// </summary>
			public int RecordCount;

			/// <summary>
			/// レコードを取得・設定します。
			/// </summary>
			public GraphicTableRecord.OutputData[] Records;
		}

		/// <summary>
		/// ソート対象を表します。
		/// </summary>
		public enum SortTargets
		{
			/// <summary>
			/// 登録Noを取得します。
			/// </summary>
			RegistrationNo,

			/// <summary>
			/// グラフィック名を取得します。
			/// </summary>
			GraphicName
		}
	}
}
