/*
 * Collects preset table rows, checks the byte lengths of their search name, preset number and
 * preset name, and writes them out as a sorted index file. AddPresetTableRecord skips rows with an
 * empty search name and accepts the rest. Build then turns the accepted rows into mData, in
 * fixed-length or tab-delimited form, after a header row with the creation time. Save writes mData
 * in the layout chosen by the last Build call, so Build must run before Save. Byte lengths are
 * measured in the printer's encoding, or Encoding.Default when there is none.
 */
using DalleTro.Elements;
using System;
using System.Globalization;
using System.IO;
using System.Text;
using System.Collections.Generic;
using System.Data;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Language;

namespace DalleTro.CommandBuilder
{
	/// <summary>
	/// Class for building the preset table search name index.
	/// </summary>
	public class PresetTableSearchNameIndexBuilder
	{
		/// <summary>
		/// The header holds month, day, hour and minute, e.g. 3 March 14:05 gives "03031405".
		/// </summary>
		private const string DateTimeFormat = "MMddHHmm";

		/// <summary>
		/// キーの長さ
		/// </summary>
		public const int SearchNameLength = 8;
		/// <summary>
		/// データ番号の長さ
		/// </summary>
		public const int PresetNoLength = 4;
		/// <summary>
		/// 項目名称の長さ
		/// </summary>
		public const int PresetNameLength = 16;

		private PresetTableDefinition mSearchNameDefinition;
		private PresetTableDefinition mPresetNoDefinition;
		private PresetTableDefinition mPresetNameDefinition;
		private DeviceInfo mDeviceInfo;
		/// <summary>
		/// Accepted rows in the order they were added; sorting only ever happens on copies.
		/// </summary>
		private List<DataRow> mPresetTableRecords;
		/// <summary>
		/// Output rows: the first holds the single header field, and each later row holds three
		/// fields.
		/// </summary>
		private List<string[]> mData;

		/// <summary>
		/// Set by Build and read by Save to pick the delimiter; stays FixedLength until Build is
		/// called.
		/// </summary>
		private OutputFormatTypes mFormatType;

		/// <summary>
		/// Create an instance of PresetTableSearchNameIndexBuilder class.
		/// </summary>
		/// <param name="searchNameDefinition">PresetTableDefinition for the search name data.</param>
		/// <param name="presetNoDefinition">PresetTableDefinition for the preset data number.</param>
		/// <param name="presetNameDefinition">PresetTableDefinition for the preset itme name.</param>
		/// <param name="deviceInfo">Instance of DeviceInfo class for outputing this command.</param>
		public PresetTableSearchNameIndexBuilder(PresetTableDefinition searchNameDefinition,
			PresetTableDefinition presetNoDefinition,
			PresetTableDefinition presetNameDefinition,
			DeviceInfo deviceInfo)
		{
			this.mSearchNameDefinition = searchNameDefinition;
			this.mPresetNoDefinition = presetNoDefinition;
			this.mPresetNameDefinition = presetNameDefinition;
			this.mDeviceInfo = deviceInfo;
			this.mPresetTableRecords = new List<DataRow>();
			this.mFormatType = OutputFormatTypes.FixedLength;
		}

		/// <summary>
		/// Get the count of the records.
		/// </summary>
		public int RecordCount
		{
			// Counts only rows that passed AddPresetTableRecord, so rows skipped for an empty
			// search name are not included.
			get { return this.mPresetTableRecords.Count; }
		}

		/// <summary>
		/// Get PrinterInfo class.
		/// </summary>
		protected PrinterInfo PrinterInfo
		{
			get { return this.mDeviceInfo == null ? null : this.mDeviceInfo.PrinterInfo; }
		}

		/// <summary>
		/// Add preset table record to this builder.
		/// </summary>
		/// <param name="record">Preset table record to add.</param>
		public void AddPresetTableRecord(DataRow record)
		{
			// Convert.ToString turns DBNull into an empty string, so rows with a null or empty
			// search name are skipped without error.
			string search = Convert.ToString(record[this.mSearchNameDefinition.Name]);
			if (!string.IsNullOrEmpty(search)) {
				// The same encoding fallback as Save, so the byte counts checked here match the
				// bytes written.
				Encoding encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
				if (encoding == null) {
					encoding = Encoding.Default;
				}
				this.mSearchNameDefinition.ValidateInputValue(search);
				int byteLen = encoding.GetByteCount(search);
				// The limit is in bytes, not characters: with a two-byte encoding, five such
				// characters take 10 bytes and are rejected. A failure throws ArgumentException
				// and the row is not added.
				if (byteLen > SearchNameLength) {
					string name = this.mSearchNameDefinition.DisplayName.TrimStart(' ');
					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputValueExceedMaximumDigitsError, name, SearchNameLength);
					throw new ArgumentException(message);
				}

				// Fields are checked in order (search name, then preset number, then name), and
				// the first one over its limit throws.
				string presetNo = Convert.ToString(record[this.mPresetNoDefinition.Name]);
				this.mPresetNoDefinition.ValidateInputValue(presetNo);
				int presetNoLen = encoding.GetByteCount(presetNo);
				if (presetNoLen > PresetNoLength) {
					string presetName = this.mPresetNoDefinition.DisplayName.TrimStart(' ');
					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputValueExceedMaximumDigitsError, presetName, PresetNoLength);
					throw new ArgumentException(message);
				}

				string presetItem = Convert.ToString(record[this.mPresetNameDefinition.Name]);
				this.mPresetNameDefinition.ValidateInputValue(presetItem);
				int presetItemLen = encoding.GetByteCount(presetItem);
				if (presetItemLen > PresetNameLength) {
					string presetName = this.mPresetNameDefinition.DisplayName.TrimStart(' ');
					string message = string.Format(CultureInfo.InvariantCulture,
						ErrorMessage.InputValueExceedMaximumDigitsError, presetName, PresetNameLength);
					throw new ArgumentException(message);
				}

				// Reached only when all three fields pass validation and their length checks.
				this.mPresetTableRecords.Add(record);
			}
		}

		/// <summary>
		/// Build the data for output.
		/// </summary>
		/// <param name="formatType">Output format of the data.</param>
		/// <param name="creationTime">Creation time written to the header.</param>
		public void Build(OutputFormatTypes formatType, System.DateTime creationTime)
		{
			switch (formatType) {
				case OutputFormatTypes.FixedLength:
					this.BuildFixedLengthData(creationTime);
					break;
				case OutputFormatTypes.TabDelimited:
					this.BuildTabDelimitedData(creationTime);
					break;
			}
			// The format is recorded even if it matches neither case, in which case mData is left
			// as it was.
			this.mFormatType = formatType;
		}

		/// <summary>
		/// Build fixed length data.
		/// </summary>
		/// <param name="creationTime">Creation time written to the header.</param>
		public void BuildFixedLengthData(System.DateTime creationTime)
		{
			PrinterInfo printerInfo = this.PrinterInfo;

			// Sorts a copy so that mPresetTableRecords keeps its insertion order across repeated
			// builds.
			List<DataRow> records = new List<DataRow>(this.mPresetTableRecords);
			records.Sort(new PresetTableSearchNameComparer(this.mSearchNameDefinition, this.mPresetNoDefinition));

			this.mData = new List<string[]>();
			this.mData.Add(new string[] {
				creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture)
			});

			string searchName = this.mSearchNameDefinition.Name;
			string presetNo = this.mPresetNoDefinition.Name;
			string presetName = this.mPresetNameDefinition.Name;

			foreach (DataRow record in records) {
				string[] line = new string[3];
				string search = Convert.ToString(record[searchName]);
				// Each text field is trimmed and then NUL-padded to exactly its byte width, so
				// every record has the same byte length.
				search = printerInfo.TrimByte(search, SearchNameLength, true);
				search = printerInfo.PadRightByte(search, SearchNameLength, '\0');
				line[0] = search;
				// The column must hold a boxed int for this cast to succeed.
				int num = (int)record[presetNo];
				// Format "D4" zero-pads, e.g. 7 becomes "0007".
				string no = num.ToString("D"+PresetNoLength.ToString(), CultureInfo.InvariantCulture);
				line[1] = no;
				string item = Convert.ToString(record[presetName]);
				item = printerInfo.TrimByte(item, PresetNameLength, true);
				item = printerInfo.PadRightByte(item, PresetNameLength, '\0');
				line[2] = item;
				this.mData.Add(line);
			}
		}

		/// <summary>
		/// Build tab delimited data.
		/// </summary>
		/// <param name="creationTime">Creation time written to the header.</param>
		public void BuildTabDelimitedData(System.DateTime creationTime)
		{
			// Uses the same sorting and header as the fixed-length form, but pads nothing.
			PrinterInfo printerInfo = this.PrinterInfo;

			List<DataRow> records = new List<DataRow>(this.mPresetTableRecords);
			records.Sort(new PresetTableSearchNameComparer(this.mSearchNameDefinition, this.mPresetNoDefinition));

			this.mData = new List<string[]>();
			this.mData.Add(new string[] {
				creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture)
			});

			string searchName = this.mSearchNameDefinition.Name;
			string presetNo = this.mPresetNoDefinition.Name;
			string presetName = this.mPresetNameDefinition.Name;

			foreach (DataRow record in records) {
				string[] line = new string[3];
				string search = Convert.ToString(record[searchName]);
				search = printerInfo.TrimByte(search, SearchNameLength, true);
				line[0] = search;
				int num = (int)record[presetNo];
				// The number is written without padding, e.g. 7 stays "7".
				string no = num.ToString(CultureInfo.InvariantCulture);
				line[1] = no;
				string item = Convert.ToString(record[presetName]);
				item = printerInfo.TrimByte(item, PresetNameLength, true);
				line[2] = item;
				this.mData.Add(line);
			}
		}

		/// <summary>
		/// Save this data to the specified stream.
		/// </summary>
		/// <param name="stream">Stream for saving this data.</param>
		public void Save(Stream stream)
		{
			// Falls back to Encoding.Default when no printer encoding is available.
			Encoding encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
			if (encoding == null) {
				encoding = Encoding.Default;
			}
			using (TextFieldWriter writer = new TextFieldWriter(stream, encoding)) {
				switch (this.mFormatType) {
					case OutputFormatTypes.FixedLength:
					default:
						// Fixed-length fields are joined with no separator, because their padding
						// already fixes their positions; there is one line per row.
						writer.Delimiter = string.Empty;
						writer.LineBreak = true;
						writer.Enclosed = false;
						break;
					case OutputFormatTypes.TabDelimited:
						writer.Delimiter = "\t";
						writer.LineBreak = true;
						writer.Enclosed = false;
						break;
				}
				writer.WriteFields(this.mData);
			}
		}
	}

	/// <summary>
	/// Orders rows by search name (ordinal, ignoring case), then by preset number ascending. For
	/// example, "abc" and "ABC" tie, and preset 3 then sorts before preset 10.
	/// </summary>
	internal class PresetTableSearchNameComparer : IComparer<DataRow>
	{
		private PresetTableDefinition mSearchNameDefinition;
		private PresetTableDefinition mPresetNoDefinition;

		public PresetTableSearchNameComparer(PresetTableDefinition searchNameDefinition,
			PresetTableDefinition presetNoDefinition)
		{
			this.mSearchNameDefinition = searchNameDefinition;
			this.mPresetNoDefinition = presetNoDefinition;
		}

		#region IComparer<DataRow> members

		/// <summary>
		/// Compare two records by search name, then by preset number.
		/// </summary>
		/// <param name="x">First record.</param>
		/// <param name="y">Second record.</param>
		/// <returns>Relative order of the two records.</returns>
		public int Compare(DataRow x, DataRow y)
		{
			string searchName = this.mSearchNameDefinition.Name;
			string xname = Convert.ToString(x[searchName]);
			string yname = Convert.ToString(y[searchName]);
			int comp = string.Compare(xname, yname, StringComparison.OrdinalIgnoreCase);
			if (comp == 0) {
				string presetNo = this.mPresetNoDefinition.Name;
				int xno = (int)x[presetNo];
				int yno = (int)y[presetNo];
				// The sign of the difference gives the numeric order of the two preset numbers.
				comp = xno - yno;
			}
			return comp;
		}
		#endregion
	}
}
