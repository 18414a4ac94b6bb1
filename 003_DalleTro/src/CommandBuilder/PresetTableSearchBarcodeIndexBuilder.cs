/*
 * Builds a search index of preset-table records, keyed by their search barcode, and writes it as
 * fixed-length text, tab-delimited text or XML. AddPresetTableRecord validates each row and stores
 * it, along with its barcode field name, in two dictionaries that share the same barcode key. A
 * Build method then sorts the barcodes with SearchBarcodeComparer under the printer encoding and
 * fills mData with one string array per output line. Save writes mData in the format held by
 * mFormatType. Records must be added first, and a Build method must be called before Save, because
 * only the Build methods create mData.
 */
#region Using Directives

using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;
using System.Reflection;
using System.Xml;
using System.Globalization;
using System.Windows.Forms;

using DalleTro.Files;
using DalleTro.PrinterInfos;

#endregion

namespace DalleTro.CommandBuilder
{
	#region PresetTableSearchBarcodeIndexBuilder Class

	/// <summary>
	/// プリセットテーブルの検索バーコードを作成して順次書き込みます。
	/// </summary>
	public class PresetTableSearchBarcodeIndexBuilder
	{
		#region Constructors

		/// <summary>
		/// 本クラスの新しいインスタンスを初期化します。
		/// </summary>
		/// <param name="presetTable">プリセットテーブルへの参照</param>
		public PresetTableSearchBarcodeIndexBuilder(Elements.PresetTable presetTable, OutputFormatTypes formatType)
		{
			mPresetTable = presetTable;
			mPresetTableRecords = new Dictionary<string, DataRow>();
			mPresetTableBarcodeFiledName = new Dictionary<string, string>();
			// Save uses this format. Only Build overwrites it, so calling BuildFixedLengthData or
			// another Build method directly leaves the constructor's format in place.
			mFormatType = formatType;
		}
		
		#endregion
		#region Property
		
		/// <summary>
		/// レコードの登録数を取得します。
		/// </summary>
		public int RecordCount
		{
			get {return mPresetTableRecords.Count;}
		}

		/// <summary>
		/// プリンタ情報を取得します。
		/// </summary>
		protected PrinterInfo PrinterInfo
		{
			// Null when there is no preset table; encoding lookups then fall back to
			// Encoding.Default.
			get {return mPresetTable == null ? null : mPresetTable.PrinterInfo;}
		}
		
		#endregion

		#region Method

		/// <summary>
		/// プリセットテーブルのレコードを追加します。
		/// </summary>
		/// <param name="record">レコードへの参照</param>
		public void AddPresetTableRecord(DataRow record)
		{
			// .. 検索バーコードを取得します ..
			string searchBarcodeString = mPresetTable.GetSearchBarcodeString(record, null);

			// .. 検索バーコードに対するデータ情報名を取得します ..
			string searchBarcodeFiledName = mPresetTable.GetSearchBarcodeDefinitionNameString(record, null);

			bool useInterchangeableMode = mPresetTable.UseSearchBarcodeModeInterchangeableFItoolPRO;

			// A record with a null or empty search barcode is skipped without error and never
			// appears in the index.
			if (!string.IsNullOrEmpty(searchBarcodeString))
			{
				Encoding encoding = PrinterInfo == null ? null : PrinterInfo.Encoding;
				if (encoding == null)
				{
					encoding = Encoding.Default;
				}

				// In interchangeable mode the barcode is checked against the input rules of the
				// layout's SearchBarcode property; any exception from that check leaves the record
				// unadded.
				if (useInterchangeableMode)
				{
					PropertyDescriptorCollection props = TypeDescriptor.GetProperties(typeof(Projects.ProjectLayout));
					PropertyDescriptor searchBarcodeProperty = props.Find("SearchBarcode", false);
				
					// .. 1次指定の場合は入力値の検査を行います ..
					Elements.PropertyInputCheck.CheckInputLayoutSearchBarcode(searchBarcodeString, PrinterInfo, mPresetTable.InputDeviceInfo, searchBarcodeProperty);
				}

				// .. プリセットNo は固定長 4 byte まで ..
				Elements.PresetTableDefinition presetTableDefinition = mPresetTable.GetDefinition(Elements.PresetTableDefinitionTypes.PresetNo);
				string stringValue = Convert.ToString(record[presetTableDefinition.Name]);
				presetTableDefinition.ValidateInputValue(stringValue);

				// The limit counts encoded bytes, not characters: with a single-byte encoding
				// "12345" is 5 bytes and is rejected, while "1234" passes.
				int presetNoMaxLength = 4;
				int byteCount = encoding.GetByteCount(stringValue);
				if (presetNoMaxLength < byteCount)
				{
					// Leading spaces of the display name are dropped so the error message does not
					// start with padding.
					string definitionName = presetTableDefinition.DisplayName.TrimStart(' ');
					string message = string.Format(
						CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputValueExceedMaximumDigitsError,
						definitionName, presetNoMaxLength);

					throw new ArgumentException(message);
				}

				// A duplicate barcode is rejected, and the message names the preset number of the
				// record already stored. Both checks run before any Add, so a rejected record
				// leaves the builder unchanged.
				if (mPresetTableRecords.ContainsKey(searchBarcodeString))
				{
					// .. 存在するキーと同じときはレコードの名称を返します ..
					DataRow dataRow = mPresetTableRecords[searchBarcodeString];
					string name = Convert.ToString(dataRow[presetTableDefinition.Name]);
					string message = string.Format(
						CultureInfo.InvariantCulture,
						Language.ErrorMessage.InputSearchBarcodePresetDuplicateError,
						name);

					throw new ArgumentException(message);
				}
				
				// Both dictionaries get the same key, which keeps them in step for BuildXmlData.
				mPresetTableRecords.Add(searchBarcodeString, record);
				mPresetTableBarcodeFiledName.Add(searchBarcodeString, searchBarcodeFiledName);
			}
		}

		/// <summary>
		/// 指定した書式種類にデータを変換します。
		/// </summary>
		/// <param name="formatType">データ書式化種類</param>
		/// <param name="creationTime">検索インデックスファイルを更新したときの時間。</param>
		public void Build(OutputFormatTypes formatType, DateTime creationTime)
		{
			// A format value not listed here builds nothing and leaves mData as it was, but
			// mFormatType is still updated below.
			switch (formatType)
			{
				case OutputFormatTypes.FixedLength:
					BuildFixedLengthData(creationTime);
					break;
				case OutputFormatTypes.TabDelimited:
					BuildTabDelimitedData(creationTime);
					break;
				case OutputFormatTypes.Xml:
					BuildXmlData(creationTime);
					break;
			}

			mFormatType = formatType;
		}

		/// <summary>
		/// 固定長データに変換します。
		/// </summary>
		/// <param name="creationTime">検索インデックスファイルを更新したときの時間。</param>
		public void BuildFixedLengthData(DateTime creationTime)
		{
			Encoding encoding = PrinterInfo == null ? null : PrinterInfo.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}

			// Rows are written in the barcode order that SearchBarcodeComparer defines under the
			// printer encoding, not in the order they were added.
			List<string> keyList = new List<string>(mPresetTableRecords.Keys);
			keyList.Sort(new SearchBarcodeComparer(encoding));
			
			mData = new List<string[]>();

			// .. 先頭行はヘッダ情報 MMddHHmm ..
			string[] virtualBarcodeRecord = new string[1];
			// The header is eight digits: month, day, hour and minute, two each, formatted with
			// the invariant culture.
			virtualBarcodeRecord[0] = creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
			mData.Add(virtualBarcodeRecord);

			foreach (string searchBarcodeString in keyList)
			{
				DataRow presetTableRecord = mPresetTableRecords[searchBarcodeString];

				// .. データ行は バーコード バイト数(2 byte) バーコード(26 byte) Preset No (4 byte) ..
				string[] record = new string[3];
				// The byte count is taken of the barcode trimmed to 26 bytes, as written below, and
				// is written as 2 digits.
				int byteCount = encoding.GetByteCount(PrinterInfo.TrimByte(searchBarcodeString, BarcodeLength, true));

				// Formatting with "D2" zero-pads the count, so a 3-byte barcode gives "03".
				string value = byteCount.ToString("D" + ByteCountLength.ToString(), CultureInfo.InvariantCulture);
				record[0] = value;

				string searchBarcodeValue = searchBarcodeString;
				searchBarcodeValue = PrinterInfo.TrimByte(searchBarcodeValue, BarcodeLength, true);
				// Padding with '0' after trimming gives every row the same barcode width of
				// BarcodeLength.
				searchBarcodeValue = PrinterInfo.PadRightByte(searchBarcodeValue, BarcodeLength, '0');
				record[1] = searchBarcodeValue;

				Elements.PresetTableDefinition presetTableDefinition = mPresetTable.GetDefinition(Elements.PresetTableDefinitionTypes.PresetNo);
				// The cell must hold a boxed int; any other type makes this cast throw
				// InvalidCastException.
				int presetNoValue = (int)presetTableRecord[presetTableDefinition.Name];
				// Formatted with "D4", so preset number 7 becomes "0007".
				string presetNoValueString = presetNoValue.ToString("D" + PresetNoLength.ToString(), CultureInfo.InvariantCulture);
				record[2] = presetNoValueString;

				// .. 表示バッファに格納します ..
				mData.Add(record);
			}
		}
		
		/// <summary>
		/// TAB デリミタに変換します。
		/// </summary>
		/// <param name="creationTime">検索インデックスファイルを更新したときの時間。</param>
		public void BuildTabDelimitedData(DateTime creationTime)
		{
			Encoding encoding = PrinterInfo == null ? null : PrinterInfo.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}

			List<string> keyList = new List<string>(mPresetTableRecords.Keys);
			keyList.Sort(new SearchBarcodeComparer(encoding));

			mData = new List<string[]>();

			// .. 先頭行はヘッダ情報 MMddHHmm ..
			string[] virtualBarcodeRecord = new string[1];
			virtualBarcodeRecord[0] = creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture);
			mData.Add(virtualBarcodeRecord);

			foreach (string searchBarcodeString in keyList)
			{
				DataRow presetTableRecord = mPresetTableRecords[searchBarcodeString];

				string[] record = new string[2];

				string searchBarcodeValue = searchBarcodeString;
				// Tab-delimited rows keep the trimmed barcode without padding and write the preset
				// number without zero-padding, so 7 stays "7".
				searchBarcodeValue = PrinterInfo.TrimByte(searchBarcodeValue, BarcodeLength, true);

				record[0] = searchBarcodeValue;

				Elements.PresetTableDefinition presetTableDefinition = mPresetTable.GetDefinition(Elements.PresetTableDefinitionTypes.PresetNo);
				int presetNoValue = (int)presetTableRecord[presetTableDefinition.Name];
				string presetNoValueString = presetNoValue.ToString(CultureInfo.InvariantCulture);
				record[1] = presetNoValueString;

				// .. 表示バッファに格納します ..
				mData.Add(record);
			}
		}
		
		/// <summary>
		/// XML ファイルに変換します。
		/// </summary>
		/// <param name="creationTime">検索インデックスファイルを更新したときの時間。</param>
		public void BuildXmlData(DateTime creationTime)
		{
			Encoding encoding = PrinterInfo == null ? null : PrinterInfo.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}

			List<string> keyList = new List<string>(mPresetTableRecords.Keys);
			keyList.Sort(new SearchBarcodeComparer(encoding));

			// XML data has no header row, and the creationTime parameter is not used in this
			// method.
			mData = new List<string[]>();

			foreach (string searchBarcodeString in keyList)
			{
				DataRow presetTableRecord = mPresetTableRecords[searchBarcodeString];

				// The field order is 0 preset number, 1 layout, 2 barcode, 3 field name, and it
				// must match the indices that xmlSave reads back.
				string[] record = new string[4];

				// .. Preset Number ..
				Elements.PresetTableDefinition presetNoDefinition = mPresetTable.GetDefinition(Elements.PresetTableDefinitionTypes.PresetNo);
				int presetNoValue = (int)presetTableRecord[presetNoDefinition.Name];
				string presetNoValueString = presetNoValue.ToString(CultureInfo.InvariantCulture);
				record[0] = presetNoValueString;

				// .. Layout Name ..
				Elements.PresetTableDefinition layoutNoDefinition = mPresetTable.GetDefinition(Elements.PresetTableDefinitionTypes.LayoutNo);
				// The layout cell is cast to string, so a DBNull value there throws
				// InvalidCastException.
				string regLayoutValue = (string)presetTableRecord[layoutNoDefinition.Name];
				record[1] = regLayoutValue;

				// .. Barcode Value ..
				string searchBarcodeValue = searchBarcodeString;
				searchBarcodeValue = PrinterInfo.TrimByte(searchBarcodeValue, BarcodeLength, true);
				record[2] = searchBarcodeValue;

				// .. Barcode Field ..
				record[3] = mPresetTableBarcodeFiledName[searchBarcodeString];

				// .. 表示バッファに格納します ..
				mData.Add(record);
			}
		}

		/// <summary>
		/// 出力用に変換したデータをファイルに保存します。
		/// </summary>
		/// <param name="stream">格納先ストリームへの参照</param>
		/// <exception cref="System.ArgumentNullException">stream に null 参照</exception>
		/// <exception cref="System.ArgumentException">未変換のデータ記録群</exception>
		/// <exception cref="System.IO.FileLoadException">ファイルを開いているためにロックされている</exception>
		/// <exception cref="System.IO.FileFormatException">製品で取り扱えない書式のファイル名指定</exception>
		/// <exception cref="System.UriFormatException">UNC 名,URI に無効な文字</exception>
		/// <exception cref="System.IO.DirectoryNotFoundException">指定したパスが無効</exception>
		/// <exception cref="System.IO.IOException">入出力エラー</exception>
		/// <exception cref="System.Security.SecurityException">ユーザにアクセス権がないファイル指定</exception>
		public void Save(Stream stream)
		{
			// XML output bypasses TextFieldWriter entirely and uses its own encoding.
			if (mFormatType == OutputFormatTypes.Xml)
			{
				xmlSave(stream);
				return;
			}

			Encoding encoding = PrinterInfo == null ? null : PrinterInfo.Encoding;
			if (encoding == null)
			{
				encoding = Encoding.Default;
			}

			using (TextFieldWriter fieldWriter = new TextFieldWriter(stream, encoding))
			{
				switch (mFormatType)
				{
					case OutputFormatTypes.TabDelimited:
						// .. タブ区切りのときはフィールド区切り文字のみで区切る ..
						fieldWriter.Delimiter = "\t";
						fieldWriter.LineBreak = true;
						fieldWriter.Enclosed = false;
						break;
					// Fixed-length rows, and any other format value, are written with an empty
					// delimiter, so the byte count, barcode and preset number are joined end to
					// end on each line.
					case OutputFormatTypes.FixedLength:
					default:
						// .. 固定長のときは行間区切り文字のみで区切る ..
						fieldWriter.Delimiter = string.Empty;
						fieldWriter.LineBreak = true;
						fieldWriter.Enclosed = false;
						break;
				}

				fieldWriter.WriteFields(mData);
			}
		}

		private void xmlSave(Stream stream)
		{
			XmlWriterSettings settings = new XmlWriterSettings();
			// UTF-8 without a byte order mark, independent of the printer encoding.
			settings.Encoding = new UTF8Encoding(false);

			using (XmlWriter writer = XmlWriter.Create(stream, settings))
			{
				writer.WriteStartDocument();
				writer.WriteStartElement("presetBarcode", "http://schemas.example/LabelTool/PresetTableSearchBarcodeIndexBuilder");

				try
				{
					// .. アトリビュート ..
					writer.WriteAttributeString("xml", "space", null, "preserve");
					writer.WriteAttributeString("version", "1.1");
					writer.WriteAttributeString("productName", Application.ProductName);
					writer.WriteAttributeString("productVersion", Application.ProductVersion);

					writer.WriteStartAttribute("creationTime");
					// The creationTime attribute comes from the clock at save time with fractions
					// of a second dropped (14:05:09.731 becomes 14:05:09), not from the value
					// passed to Build.
					DateTime now = DateTime.Now;
					TimeSpan time = new TimeSpan(now.Hour, now.Minute, now.Second);
					DateTime creationTime = now.Date.Add(time);
					writer.WriteValue(creationTime);
					writer.WriteEndAttribute();

					// .. データの記述 ..
					foreach (string[] data in mData)
					{
						// The inner finally closes each row element even when writing a field
						// throws; the outer catch then wraps the error in TableFormatException.
						try
						{
							// .. スタートエレメント ..
							writer.WriteStartElement("row");
							
							// .. Preset Number ..
							string presetNumber = data[0];
							writer.WriteStartElement("presetNumber");
							writer.WriteValue(presetNumber);
							writer.WriteEndElement();

							// .. Layout ..
							string layout = data[1];
							writer.WriteStartElement("layout");
							writer.WriteValue(layout);
							writer.WriteEndElement();

							// .. Barcode Value ..
							string barcodeValue = data[2];
							writer.WriteStartElement("barcodeValue");
							writer.WriteValue(barcodeValue);
							writer.WriteEndElement();

							// .. Barcode Field ..
							string barcodeField = data[3];
							writer.WriteStartElement("barcodeField");
							writer.WriteValue(barcodeField);
							writer.WriteEndElement();
						}
						finally
						{
							// .. エンドエレメント ..
							writer.WriteEndElement();
						}
					}
				}
				catch (Exception ex)
				{
					throw new Elements.TableFormatException(ex.Message, ex);
				}
				finally
				{
					// Closes the root element and the writer on both success and failure.
					writer.WriteEndElement();
					writer.Close();
				}
			}
		}

		#endregion

		#region Private Member

		/// <summary>
		/// Used for the header line of the fixed-length and tab-delimited outputs.
		/// </summary>
		private const string DateTimeFormat = "MMddHHmm";
		/// <summary>
		/// Widths of the three fixed-length fields: a 2-digit byte count, a 26-byte barcode and a
		/// 4-digit preset number. BarcodeLength is also the trim limit for the other formats.
		/// </summary>
		private const int ByteCountLength = 2;
		private const int BarcodeLength = 26;
		private const int PresetNoLength = 4;

		private Elements.PresetTable mPresetTable;
		/// <summary>
		/// Keyed by search barcode string; keys stay unique because AddPresetTableRecord rejects
		/// duplicates.
		/// </summary>
		private Dictionary<string, DataRow> mPresetTableRecords;
		private Dictionary<string, string> mPresetTableBarcodeFiledName;
		/// <summary>
		/// Output lines built by the last Build call and read by Save.
		/// </summary>
		private List<string[]> mData;
		private OutputFormatTypes mFormatType;
   
		#endregion

	}

	#endregion

}
