/*
 * Wraps one project table during command output and decides whether its output files must be
 * regenerated. Output paths are built under outputDirectory/commandDataDirectory/TBL, and file
 * names come from the input device's table info, with TBL_nn.DAT or TBL_nn.XML as fallbacks. The
 * DataRows passed in are records from an earlier run, matched by TableNo; each holds source and
 * output timestamps and sizes. IsNeedToUpdate compares those records with the archive's current
 * file info. After the caller writes or deletes files and sets IsOutputFileCreated or
 * IsOutputFileRemoved, Update writes the new state back into the DataTable, so the next
 * difference-only run can skip unchanged tables. GetTableNo maps a file name back to a table
 * number.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text.RegularExpressions;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Projects;

namespace DalleTro.CommandBuilder {
	public class CommandOutputTable {
		#region 定数
		private const string TableCommandDirectoryName = @"TBL";
		/// <summary>
		/// D2 pads to at least two digits: table 3 gives TBL_03.DAT, while table 123 gives
		/// TBL_123.DAT.
		/// </summary>
		private const string TableBinaryFileNameFormat = @"TBL_{0:D2}.DAT";
		private const string TableXmlFileNameFormat = @"TBL_{0:D2}.XML";
		#endregion

		#region プライベート変数
		private ProjectTable mProjectTable;
		private string mOutputDirectory;
		private string mCommandDataDirectory;
		private CommandOutputTypes mCommandOutputType;

		/// <summary>
		/// Records from the previous output for this table; each is expected to carry TableNo,
		/// TableName, source and output timestamps and sizes, and two support flags.
		/// </summary>
		private List<DataRow> mDataRows;
		private bool mDifferenceOnly;
		/// <summary>
		/// The setters of IsOutputFileCreated and IsOutputFileRemoved keep these two flags from
		/// both being true, so Update follows at most one branch.
		/// </summary>
		private bool mIsOutputFileCreated;
		private bool mIsOutputFileRemoved;
		#endregion

		#region コンストラクタ
		public CommandOutputTable(ProjectTable projectTable, string outputDirectory, string commandDataDirectory, CommandOutputTypes commandOutputType, DataRow[] dataRows, bool differenceOnly) {
			this.mProjectTable = projectTable;
			this.mOutputDirectory = outputDirectory;
			this.mCommandDataDirectory = commandDataDirectory;
			this.mCommandOutputType = commandOutputType;
			// The array is copied into a new list, so later changes to the caller's array are not
			// seen here.
			this.mDataRows = new List<DataRow>(dataRows);
			this.mDifferenceOnly = differenceOnly;
		}
		#endregion
		#region プロパティー

		public ProjectTable ProjectTable {
			get {
				return this.mProjectTable;
			}
		}

		/// <summary>
		/// For the sample TBL_00.DAT this yields TBL_ then .* then an escaped .DAT, so any text may
		/// stand where the digits were.
		/// </summary>
		public static string TableBinaryFileNameRegularExpression {
			get {
				string regularExpression = GetTableFileNameRegularExpression(TableBinaryFileNameFormat);
				return regularExpression;
			}
		}

		public static string TableXmlFileNameRegularExpression {
			get {
				string regularExpression = GetTableFileNameRegularExpression(TableXmlFileNameFormat);
				return regularExpression;
			}
		}

		/// <summary>
		/// Only FTP upload can differ from fixed length; it then takes the device's FTP format for
		/// graphic or string tables, and falls back to fixed length when the table has no device
		/// info.
		/// </summary>
		public OutputFormatTypes FixedTableFormat {
			get {
				OutputFormatTypes fixexTableFormat;
				switch(this.mCommandOutputType) {
				case CommandOutputTypes.SdCard:
				case CommandOutputTypes.Archive:
				case CommandOutputTypes.UsbDownload:
					fixexTableFormat = OutputFormatTypes.FixedLength;
					break;
				case CommandOutputTypes.FtpUpload: {
					InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
					if(inputDeviceInfo == null) {
						fixexTableFormat = OutputFormatTypes.FixedLength;
					} else {
						if(this.mProjectTable.TableType == TableTypes.Graphic) {
							fixexTableFormat = inputDeviceInfo.FtpOutputFormatInfo.GraphicTableFileFormat;
						} else {
							fixexTableFormat = inputDeviceInfo.FtpOutputFormatInfo.StringTableFileFormat;
						}
					}
					break;
				}
				default:
					fixexTableFormat = OutputFormatTypes.FixedLength;
					break;
				}
				return fixexTableFormat;
			}
		}

		public string[] AllFiles {
			get {
				string[] allFiles = GetAllFiles(this.mOutputDirectory, this.mCommandDataDirectory, this.mProjectTable.No, this.mProjectTable.InputDeviceInfo);
				return allFiles;
			}
		}

		/// <summary>
		/// There are three cases. Without device info, a single TBL_nn.DAT entry is keyed by the
		/// table No, and the Csv value chosen above is not used. When the table's output format is
		/// XML, the device's XML names are used. Otherwise the names come from FixedTableFormat.
		/// </summary>
		public IDictionary<int, string> OutputFiles {
			get {
				TableOutputFormatTypes outputFormatType;
				InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
				if(inputDeviceInfo == null) {
					outputFormatType = TableOutputFormatTypes.Csv;
				} else {
					if(this.mProjectTable.TableType == TableTypes.Graphic) {
						outputFormatType = inputDeviceInfo.TableInfo.GraphicTableOutputFormat;
					} else {
						outputFormatType = inputDeviceInfo.TableInfo.StringTableOutputFormat;
					}
				}

				IDictionary<int, string> outputFiles;
				if(inputDeviceInfo == null) {
					outputFiles = new Dictionary<int, string>();
					outputFiles[this.mProjectTable.No] = Path.Combine(GetTableOutputDirectory(this.mOutputDirectory, this.mCommandDataDirectory), string.Format(CultureInfo.InvariantCulture, TableBinaryFileNameFormat, this.mProjectTable.No));
				} else if(outputFormatType == TableOutputFormatTypes.Xml) {
					outputFiles = GetOutputFiles(this.mOutputDirectory, this.mCommandDataDirectory, this.mProjectTable.No, this.mProjectTable.InputDeviceInfo, OutputFormatTypes.Xml);
				} else {
					outputFiles = GetOutputFiles(this.mOutputDirectory, this.mCommandDataDirectory, this.mProjectTable.No, this.mProjectTable.InputDeviceInfo, this.FixedTableFormat);
				}
				return outputFiles;
			}
		}

		/// <summary>
		/// A table without device info always counts as enabled.
		/// </summary>
		public bool IsEnabled {
			get {
				bool isEnabled;
				InputDeviceInfo inputDeviceInfo = this.mProjectTable.InputDeviceInfo;
				if(inputDeviceInfo == null) {
					isEnabled = true;
				} else {
					isEnabled = inputDeviceInfo.TableInfo.IsEnabled(this.mProjectTable.No);
				}
				return isEnabled;
			}
		}

		/// <summary>
		/// The result can be false only in difference-only mode for an enabled table; in every
		/// other case the table is regenerated. Output files are compared only when the source
		/// shows no difference.
		/// </summary>
		public bool IsNeedToUpdate {
			get {
				bool needToUpdate;
				if(this.mDifferenceOnly && this.IsEnabled) {
					needToUpdate = false;
					if(needToUpdate == false) {
						needToUpdate = this.IsSourceFileDifference;
						if(needToUpdate == false) {
							needToUpdate = this.IsOutputFileDifference;
						}
					}
				} else {
					needToUpdate = true;
				}
				return needToUpdate;
			}
		}

		/// <summary>
		/// True when any record shows a non-MinValue output timestamp or a nonzero size. An empty
		/// row list gives false, and so does a failed cast, such as a DBNull or a missing column.
		/// </summary>
		public bool IsExistLastOutputFile {
			get {
				bool exist;
				try {
					exist = false;
					foreach(DataRow dataRow in this.mDataRows) {
						DateTime outputFileLastWriteUtc = (DateTime)dataRow["OutputFileLastWriteUtc"];
						long outputFileSize = (long)dataRow["OutputFileSize"];
						exist = exist || (outputFileLastWriteUtc != DateTime.MinValue || outputFileSize != 0);
					}
				}catch {
					exist = false;
				}
				return exist;
			}
		}

		public bool IsOutputFileCreated {
			get {
				return this.mIsOutputFileCreated;
			}
			// Setting true clears the removed flag; setting false leaves the other flag as it is.
			set {
				this.mIsOutputFileCreated = value;
				if(value) {
					this.mIsOutputFileRemoved = false;
				}
			}
		}

		public bool IsOutputFileRemoved {
			get {
				return this.mIsOutputFileRemoved;
			}
			set {
				this.mIsOutputFileRemoved = value;
				if(value) {
					this.mIsOutputFileCreated = false;
				}
			}
		}

		/// <summary>
		/// A difference is reported when the table is marked changed or has no relative path. It is
		/// also reported when a record is missing, the name changed, the source timestamp or size
		/// no longer matches, or a stored support flag no longer matches the device settings. Any
		/// exception, such as a null finder, counts as a difference.
		/// </summary>
		protected bool IsSourceFileDifference {
			get {
				bool difference;
				string sourceRelativePath = this.mProjectTable.RelativePath;
				if(this.mProjectTable.IsChanged || string.IsNullOrEmpty(sourceRelativePath)) {
					difference = true;
				} else {
					try {
						ProjectArchive projectArchive = this.mProjectTable.ProjectFinder.ProjectArchive;
						ProjectArchiveFileInfo sourceFileInfo = projectArchive.GetFileInfo(sourceRelativePath);

						difference = false;
						// Once difference is true it stays true for the remaining keys, because
						// the later checks run only while it is false; only a missing record ends
						// the loop early.
						foreach(int tableNo in this.OutputFiles.Keys) {
							DataRow desiredRow = null;
							foreach(DataRow dataRow in this.mDataRows) {
								int no = (int)dataRow["TableNo"];
								if(no == tableNo) {
									desiredRow = dataRow;
									break;
								}
							}
							if(desiredRow == null) {
								difference = true;
								break;
							}

							string tableName = (string)desiredRow["TableName"];
							difference = difference || (this.mProjectTable.Name != tableName);

							DateTime sourceFileLastWriteUtc = (DateTime)desiredRow["SourceFileLastWriteUtc"];
							long sourceFileSize = (long)desiredRow["SourceFileSize"];
							difference = difference || (!sourceFileInfo.IsTheSame(sourceFileLastWriteUtc, 2, sourceFileSize));

							if(difference == false) {
								ProjectItemFinder projectItemFinder = this.mProjectTable.ProjectFinder;
								object value = desiredRow["DefinitionSupport"];
								bool isEnableDefinition;
								// A DBNull in the record is read as false.
								if(Convert.IsDBNull(value)) {
									isEnableDefinition = false;
								} else {
									isEnableDefinition = Convert.ToBoolean(value);
								}
								if(projectItemFinder == null) {
									difference = isEnableDefinition;
								} else {
									// GetUserTable is used without a null check here, so a table
									// number with no user table throws and ends in the catch below
									// as a difference.
									difference = (isEnableDefinition != projectItemFinder.InputDeviceInfo.TableInfo.GetUserTable((int)desiredRow["TableNo"]).IsEnableDefinition);
								}
							}

							if(difference == false) {
								ProjectItemFinder projectItemFinder = this.mProjectTable.ProjectFinder;
								object value = desiredRow["EnableMasterEditOnthePrintingTerminalSupport"];
								bool isEnableMasterEditOnthePrintingTerminal;
								if(Convert.IsDBNull(value)) {
									isEnableMasterEditOnthePrintingTerminal = false;
								} else {
									isEnableMasterEditOnthePrintingTerminal = Convert.ToBoolean(value);
								}
								if(projectItemFinder == null) {
									difference = isEnableMasterEditOnthePrintingTerminal;
								} else {
									// The stored flag is compared with EnableMasterEdit AND
									// EnableMasterEditOnthePrintingTerminal, the same combination
									// that Update stores.
									difference = (isEnableMasterEditOnthePrintingTerminal != (projectItemFinder.InputDeviceInfo.FormatInfo.EnableMasterEdit && projectItemFinder.InputDeviceInfo.FormatInfo.EnableMasterEditOnthePrintingTerminal));
								}
							}
						}
					} catch {
						difference = true;
					}
				}
				return difference;
			}
		}

		/// <summary>
		/// For each expected file: a missing record counts as a difference. An absent file counts
		/// only if the record does not also say absent (MinValue and size 0). A present file must
		/// match the recorded timestamp and size. Any other exception yields true.
		/// </summary>
		protected bool IsOutputFileDifference {
			get {
				bool difference;
				IDictionary<int, string> outputFiles = this.OutputFiles;
				try {
					difference = false;
					foreach(int tableNo in outputFiles.Keys) {
						string outputRelativePath = outputFiles[tableNo];
						DataRow desiredRow = null;
						foreach(DataRow dataRow in this.mDataRows) {
							int no = (int)dataRow["TableNo"];
							if(tableNo == no) {
								desiredRow = dataRow;
								break;
							}
						}
						if(desiredRow == null) {
							difference = true;
							break;
						}

						ProjectArchiveFileInfo outputFileInfo;
						try {
							ProjectArchive projectArchive = this.mProjectTable.ProjectFinder.ProjectArchive;
							outputFileInfo = projectArchive.GetFileInfo(outputRelativePath);
						} catch(FileNotFoundException) {
							outputFileInfo = null;
						}

						DateTime outputFileLastWriteUtc = (DateTime)desiredRow["OutputFileLastWriteUtc"];
						long outputFileSize = (long)desiredRow["OutputFileSize"];
						if(outputFileInfo == null) {
							difference = difference || (outputFileLastWriteUtc != DateTime.MinValue || outputFileSize != 0);
						} else {
							difference = difference || (!outputFileInfo.IsTheSame(outputFileLastWriteUtc, 2, outputFileSize));
						}
					}
				}catch {
					difference = true;
				}
				return difference;
			}
		}
		#endregion
		#region Static Methods

		/// <summary>
		/// For example, "out" and "CMD" give out, CMD and TBL joined with the platform's separator.
		/// </summary>
		public static string GetTableOutputDirectory(string outputDirectory, string commandDataDirectory) {
			string tableOutputDirectory = Path.Combine(outputDirectory, commandDataDirectory);
			string altTableOutputDirectory = Path.Combine(tableOutputDirectory, TableCommandDirectoryName);
			return altTableOutputDirectory;
		}


		/// <summary>
		/// Names for fixed-length, tab-delimited and XML output are gathered into one list, with
		/// duplicates dropped and first-seen order kept. inputDeviceInfo must not be null. With
		/// head table 5 and all names empty, the result is TBL_05.DAT and TBL_05.XML, because the
		/// fixed-length and tab-delimited fallbacks collapse into one entry.
		/// </summary>
		public static string[] GetAllFiles(string outputDirectory, string commandDataDirectory, int headTableNo, InputDeviceInfo inputDeviceInfo) {
			string tableOutputDirectoryPath = GetTableOutputDirectory(outputDirectory, commandDataDirectory);

			List<string> fileNames = new List<string>();
			IDictionary<int, string> outputFixedLengthFileNames = inputDeviceInfo.TableInfo.GetOutputFileNames(headTableNo, OutputFormatTypes.FixedLength);
			foreach(string outputFileName in outputFixedLengthFileNames.Values) {
				string name;
				if(string.IsNullOrEmpty(outputFileName)) {
					name = string.Format(CultureInfo.InvariantCulture, TableBinaryFileNameFormat, headTableNo);
				} else {
					name = outputFileName;
				}
				if(fileNames.Contains(name) == false) {
					fileNames.Add(name);
				}
			}

			IDictionary<int, string> outputTabDelimitedFileNames = inputDeviceInfo.TableInfo.GetOutputFileNames(headTableNo, OutputFormatTypes.TabDelimited);
			foreach(string outputFileName in outputTabDelimitedFileNames.Values) {
				string name;
				if(string.IsNullOrEmpty(outputFileName)) {
					name = string.Format(CultureInfo.InvariantCulture, TableBinaryFileNameFormat, headTableNo);
				} else {
					name = outputFileName;
				}
				if(fileNames.Contains(name) == false) {
					fileNames.Add(name);
				}
			}

			IDictionary<int, string> outputXmlFileNames = inputDeviceInfo.TableInfo.GetOutputFileNames(headTableNo, OutputFormatTypes.Xml);
			foreach(string outputFileName in outputXmlFileNames.Values) {
				string name;
				if(string.IsNullOrEmpty(outputFileName)) {
					name = string.Format(CultureInfo.InvariantCulture, TableXmlFileNameFormat, headTableNo);
				} else {
					name = outputFileName;
				}
				if(fileNames.Contains(name) == false) {
					fileNames.Add(name);
				}
			}

			int count = fileNames.Count;
			string[] allFiles = new string[count];
			for(int index = 0;index < count;index++) {
				allFiles[index] = Path.Combine(tableOutputDirectoryPath, fileNames[index]);
			}
			return allFiles;
		}

		/// <summary>
		/// Keys are the table numbers reported by the device info for the given format. An empty
		/// name falls back to a TBL name built from headTableNo, not from the key.
		/// </summary>
		public static IDictionary<int, string> GetOutputFiles(string outputDirectory, string commandDataDirectory, int headTableNo, InputDeviceInfo inputDeviceInfo, OutputFormatTypes outputFormatType) {
			Dictionary<int, string> outputFiles = new Dictionary<int, string>();

			string tableOutputDirectoryPath = GetTableOutputDirectory(outputDirectory, commandDataDirectory);

			IDictionary<int, string> outputFileNames = inputDeviceInfo.TableInfo.GetOutputFileNames(headTableNo, outputFormatType);
			foreach(int tableNo in outputFileNames.Keys) {
				string defaultFileName = outputFileNames[tableNo];
				if(string.IsNullOrEmpty(defaultFileName)) {
					if(outputFormatType == OutputFormatTypes.Xml) {
						defaultFileName = string.Format(CultureInfo.InvariantCulture, TableXmlFileNameFormat, headTableNo);
					} else {
						defaultFileName = string.Format(CultureInfo.InvariantCulture, TableBinaryFileNameFormat, headTableNo);
					}
				}
				outputFiles[tableNo] = Path.Combine(tableOutputDirectoryPath, defaultFileName);
			}
			return outputFiles;
		}


		/// <summary>
		/// User tables are searched first, then graphic tables, then the TBL name patterns. Each
		/// search compares the fixed-length, tab-delimited and XML names without case, and the
		/// first hit wins.
		/// </summary>
		public static int GetTableNo(string outputFileName, InputDeviceInfo inputDeviceInfo) {
			string text;
			int tableNo;

			string fileName = Path.GetFileName(outputFileName);

			InputDeviceUserTableInfo userTableInfo = null;
			foreach(InputDeviceUserTableInfo info in inputDeviceInfo.TableInfo.UserTables) {
				int fixedLengthCmp = string.Compare(fileName, info.OutputFixedLengthFileName, StringComparison.OrdinalIgnoreCase);
				if(fixedLengthCmp == 0) {
					userTableInfo = info;
					break;
				}

				int tabDelimitedCmp = string.Compare(fileName, info.OutputTabDelimitedFileName, StringComparison.OrdinalIgnoreCase);
				if(tabDelimitedCmp == 0) {
					userTableInfo = info;
					break;
				}

				int xmlCmp = string.Compare(fileName, info.OutputXmlFileName, StringComparison.OrdinalIgnoreCase);
				if(xmlCmp == 0) {
					userTableInfo = info;
					break;
				}
			}

			InputDeviceGraphicTableInfo graphicTableInfo = null;
			foreach(InputDeviceGraphicTableInfo info in inputDeviceInfo.TableInfo.GraphicTables) {
				int fixedLengthCmp = string.Compare(fileName, info.OutputFixedLengthFileName, StringComparison.OrdinalIgnoreCase);
				if(fixedLengthCmp == 0) {
					graphicTableInfo = info;
					break;
				}

				int tabDelimitedCmp = string.Compare(fileName, info.OutputTabDelimitedFileName, StringComparison.OrdinalIgnoreCase);
				if(tabDelimitedCmp == 0) {
					graphicTableInfo = info;
					break;
				}

				int xmlCmp = string.Compare(fileName, info.OutputXmlFileName, StringComparison.OrdinalIgnoreCase);
				if(xmlCmp == 0) {
					graphicTableInfo = info;
					break;
				}
			}

			if(userTableInfo != null) {
				IList<InputDeviceTableColumnInfo> columns = userTableInfo.TableColumns;
				// A user table yields a number only when it has exactly one column, which is that
				// column's No; otherwise the result is -1.
				if(columns.Count == 1) {
					tableNo = columns[0].No;
				} else {
					tableNo = -1;
				}
			} else if(graphicTableInfo != null) {
				tableNo = graphicTableInfo.No;
			} else {
				Regex binaryRegex = new Regex(TableBinaryFileNameRegularExpression, RegexOptions.IgnoreCase);
				Regex xmlRegex = new Regex(TableXmlFileNameRegularExpression, RegexOptions.IgnoreCase);

				Match binaryMatch = binaryRegex.Match(fileName);
				Match xmlMatch = xmlRegex.Match(fileName);
				string format;
				if(binaryMatch.Success) {
					format = string.Format(CultureInfo.InvariantCulture, TableBinaryFileNameFormat, 0);
				} else if(xmlMatch.Success) {
					format = string.Format(CultureInfo.InvariantCulture, TableXmlFileNameFormat, 0);
				} else {
					format = string.Empty;
				}
				// For TBL_07.DAT the format is TBL_00.DAT, with zeros at indexes 4 and 5, so the
				// substring "07" parses to 7. A name matching neither pattern leaves the format
				// empty, gives an empty text, and the failed parse returns -1.
				int startIndex = format.IndexOf('0');
				int lastIndex = format.LastIndexOf('0');
				if((startIndex >= 0) && (lastIndex >= 0)) {
					text = fileName.Substring(startIndex, lastIndex - startIndex + 1);
				} else {
					text = string.Empty;
				}
				try {
					tableNo = int.Parse(text, CultureInfo.InvariantCulture);
				}catch {
					tableNo = -1;
				}
			}

			return tableNo;
		}
		#endregion

		/// <summary>
		/// 現状の情報で出力ファイル情報のテーブルを更新する
		/// </summary>
		public void Update(ProjectArchive projectArchive, DataTable table) {
			// 更新（ファイルを新規作成した場合）
			if(this.mIsOutputFileCreated) {
				// Update reads the current file info through the projectArchive argument rather
				// than through the table's finder.
				DateTime sourceFileLastWriteUtc;
				long sourceFileSize;
				string sourceRelativePath = this.mProjectTable.RelativePath;
				// A changed or path-less source, or a failed read, stores the current time with
				// size 0 in place of real file info.
				if(this.mProjectTable.IsChanged || string.IsNullOrEmpty(sourceRelativePath)) {
					sourceFileLastWriteUtc = DateTime.UtcNow;
					sourceFileSize = 0;
				} else {
					try {
						ProjectArchiveFileInfo sourceFileInfo = projectArchive.GetFileInfo(sourceRelativePath);
						sourceFileLastWriteUtc = sourceFileInfo.LastModifiedUtc;
						sourceFileSize = sourceFileInfo.Length;
					}catch {
						sourceFileLastWriteUtc = DateTime.UtcNow;
						sourceFileSize = 0;
					}
				}

				IDictionary<int, string> outputFiles = this.OutputFiles;
				foreach(int tableNo in outputFiles.Keys) {
					DateTime outputFileLastWriteUtc;
					long outputFileSize;
					try {
						ProjectArchiveFileInfo outputFileInfo = projectArchive.GetFileInfo(outputFiles[tableNo]);
						outputFileLastWriteUtc = outputFileInfo.LastModifiedUtc;
						outputFileSize = outputFileInfo.Length;
					}catch {
						// default(DateTime) equals DateTime.MinValue, the same "no file" marker
						// that IsOutputFileDifference and IsExistLastOutputFile test for.
						outputFileLastWriteUtc = default(DateTime);
						outputFileSize = 0;
					}

					bool rowNotFound;
					DataRow desiredRow = null;
					foreach(DataRow dataRow in this.mDataRows) {
						int no = (int)dataRow["TableNo"];
						if(no == tableNo) {
							desiredRow = dataRow;
							break;
						}
					}
					// A table number with no record gets a new row, which is added to the table
					// only after all columns are filled.
					if(desiredRow == null) {
						desiredRow = table.NewRow();
						desiredRow["TableNo"] = tableNo;
						rowNotFound = true;
					} else {
						rowNotFound = false;
					}

					ProjectItemFinder projectItemFinder = this.mProjectTable.ProjectFinder;
					bool isEnableDefinition;
					// A null finder, null device info or missing user table stores false, so the
					// stored value matches what IsSourceFileDifference later compares against.
					if(projectItemFinder == null || projectItemFinder.InputDeviceInfo == null) {
						isEnableDefinition = false;
					} else {
						InputDeviceUserTableInfo tableInfo = projectItemFinder.InputDeviceInfo.TableInfo.GetUserTable(tableNo);
						if(tableInfo != null) {
							isEnableDefinition = tableInfo.IsEnableDefinition;
						} else {
							isEnableDefinition = false;
						}
					}

					bool isEnableMasterEditOnthePrintingTerminal;
					if(projectItemFinder == null || projectItemFinder.InputDeviceInfo == null) {
						isEnableMasterEditOnthePrintingTerminal = false;
					} else {
						InputDeviceFormatInfo formatInfo = projectItemFinder.InputDeviceInfo.FormatInfo;
						if(formatInfo != null) {
							isEnableMasterEditOnthePrintingTerminal = formatInfo.EnableMasterEdit && formatInfo.EnableMasterEditOnthePrintingTerminal;
						} else {
							isEnableMasterEditOnthePrintingTerminal = false;
						}
					}

					desiredRow["TableName"] = this.mProjectTable.Name;
					desiredRow["SourceFileLastWriteUtc"] = sourceFileLastWriteUtc;
					desiredRow["SourceFileSize"] = sourceFileSize;
					desiredRow["OutputFileLastWriteUtc"] = outputFileLastWriteUtc;
					desiredRow["OutputFileSize"] = outputFileSize;
					desiredRow["DefinitionSupport"] = isEnableDefinition;
					desiredRow["EnableMasterEditOnthePrintingTerminalSupport"] = isEnableMasterEditOnthePrintingTerminal;

					if(rowNotFound) {
						table.Rows.Add(desiredRow);
					}
				}
			} else if(this.mIsOutputFileRemoved) {
				// Every previous record of this table is removed from the DataTable; the rows must
				// belong to that table.
				foreach(DataRow dataRow in this.mDataRows) {
					table.Rows.Remove(dataRow);
				}
			}
		}

		#region プライベートメソッド
		/// <summary>
		/// Digits are replaced by .*, with the text before and after them escaped. For example,
		/// TBL_00.XML gives TBL_.*\.XML. A format with no zero in its sample is escaped whole. The
		/// pattern is not anchored.
		/// </summary>
		private static string GetTableFileNameRegularExpression(string fileNameFormat) {
			string regularExpression;
			string sample = string.Format(CultureInfo.InvariantCulture, fileNameFormat, 0);
			int startIndex = sample.IndexOf('0');
			int lastIndex = sample.LastIndexOf('0');
			if((startIndex >= 0) && (lastIndex >= 0)) {
				regularExpression = string.Empty;
				if(startIndex > 0) {
					string startOfHeaderText = sample.Substring(0, startIndex);
					regularExpression += Regex.Escape(startOfHeaderText);
				}
				regularExpression += ".*";
				if((lastIndex + 1) < sample.Length) {
					string endOfFooterText = sample.Substring(lastIndex + 1);
					regularExpression += Regex.Escape(endOfFooterText);
				}
			} else {
				regularExpression = Regex.Escape(sample);
			}
			return regularExpression;
		}
		#endregion
	}
}
