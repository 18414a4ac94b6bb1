/*
 * Builds and writes an index that maps each layout's search barcode to its layout number, sorted
 * for lookup. AddLayout registers layouts keyed by barcode and rejects repeats. Build turns them
 * into rows in fixed-length or tab-delimited form, and Save writes those rows with the printer
 * info's encoding, falling back to Encoding.Default. Build must run before Save, because Save
 * writes the rows and the format that the last Build stored. The first row holds the creation
 * time, and each later row is one barcode.
 */
namespace DalleTro.CommandBuilder
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using DalleTro.Files;
    using DalleTro.Language;
    using DalleTro.PrinterInfos;
    using DalleTro.Projects;

    /// <summary>
    /// SearchBarcode優先インデックスデータビルダー。
    /// </summary>
    public class SearchBarcodeIndexBuilder
    {
        /// <summary>
        /// Creation time is written as eight digits: month, day, hour and minute, two digits each.
        /// </summary>
        private const string DateTimeFormat = "MMddHHmm";
        /// <summary>
        /// Fixed-length widths: the byte count takes 2 digits, the barcode 26 bytes, and the layout
        /// number 4 digits.
        /// </summary>
        private const int ByteCountLength = 2;
        private const int BarcodeLength = 26;
        private const int LayoutNoLength = 4;

        private DeviceInfo mDeviceInfo;
        private Dictionary<string, ProjectLayout> mLayouts;
        /// <summary>
        /// Rows from the last Build; row 0 is the timestamp and the rest are one per barcode.
        /// </summary>
        private List<string[]> mData;
        /// <summary>
        /// Format Save uses; it starts as fixed length and is replaced by each Build.
        /// </summary>
        private OutputFormatTypes mFormatType;

        /// <summary>
        /// Initializes a new instance of the SearchBarcodeIndexBuilder class.
        /// </summary>
        /// <param name="deviceInfo">対象デバイス情報。</param>
        public SearchBarcodeIndexBuilder(DeviceInfo deviceInfo)
        {
            this.mDeviceInfo = deviceInfo;
            this.mLayouts = new Dictionary<string, ProjectLayout>();
            this.mFormatType = OutputFormatTypes.FixedLength;
        }

        /// <summary>
        /// 現在のビルドデータのレコード数を返します。
        /// </summary>
        /// <value>レコード数。</value>
        public int RecordCount
        {
            // Counts layouts, not rows, so it is one less than the number of rows Build produces.
            get { return this.mLayouts.Count; }
        }

        /// <summary>
        /// プリンタ情報。
        /// </summary>
        /// <value>プリンタ情報。</value>
        protected PrinterInfo PrinterInfo
        {
            get { return this.mDeviceInfo == null ? null : this.mDeviceInfo.PrinterInfo; }
        }

        /// <summary>
        /// レイアウトを追加します。
        /// </summary>
        /// <param name="layout">レイアウト情報。</param>
        /// <exception cref="ArgumentException">バーコードが重複。</exception>
        public void AddLayout(ProjectLayout layout)
        {
            // The key is read before UpdateSearchBarcode runs, so the layout is stored under the
            // barcode it had on entry.
            var barcode = layout.SearchBarcode;
            // Layouts without a barcode are skipped without error.
            if (!string.IsNullOrEmpty(barcode))
            {
                try
                {
                    // A SearchBarcodeDuplicationException from this call is ignored; any other
                    // exception is rethrown as an ArgumentException carrying only its message.
                    layout.UpdateSearchBarcode(true);
                }
                catch (SearchBarcodeDuplicationException)
                {
                }
                catch (Exception ex)
                {
                    throw new ArgumentException(ex.Message);
                }

                // Repeats inside this builder are rejected, and the message names the number of
                // the layout already stored.
                if (this.mLayouts.ContainsKey(barcode))
                {
                    var duplicateLayout = this.mLayouts[barcode];
                    var layoutNoString = duplicateLayout.No;
                    var errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputSearchBarcodeDuplicateError, layoutNoString);
                    throw new ArgumentException(errorMessage);
                }

                this.mLayouts.Add(barcode, layout);
            }
        }

        /// <summary>
        /// データをビルドします。
        /// </summary>
        /// <param name="formatType">形式。</param>
        /// <param name="creationTime">作成日時。</param>
        public void Build(OutputFormatTypes formatType, DateTime creationTime)
        {
            switch (formatType)
            {
                case OutputFormatTypes.FixedLength:
                {
                    this.BuildFixedLengthData(creationTime);
                    break;
                }

                case OutputFormatTypes.TabDelimited:
                {
                    this.BuildTabDelimitedData(creationTime);
                    break;
                }
            }

            // Set even for a format neither case handles, in which case the rows from any earlier
            // Build are kept.
            this.mFormatType = formatType;
        }

        private void BuildFixedLengthData(DateTime creationTime)
        {
            // The encoding drives byte counts, trimming and sort order, and it is chosen the same
            // way as in Save so the widths match what gets written.
            var encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
            encoding = encoding ?? Encoding.Default;

            var barcodes = new List<string>(this.mLayouts.Keys);
            // Sorted on the full barcode, by byte length and then ordinal, so shorter codes come
            // first.
            barcodes.Sort(new SearchBarcodeComparer(encoding));
            this.mData = new List<string[]>();

            // 制作時刻。
            this.mData.Add(new[] { creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture) });

            // バーコードバイト数、バーコード、レイアウトNo。
            foreach (var barcode in barcodes)
            {
                var layout = this.mLayouts[barcode];

                var data = new string[3];

                // バーコードバイト数。
                var byteCount = encoding.GetByteCount(this.PrinterInfo == null ? ProjectCategory.TrimByteCount(barcode, BarcodeLength, encoding) : this.PrinterInfo.TrimByte(barcode, BarcodeLength, true));
                var byteCountString = byteCount.ToString("D" + ByteCountLength, CultureInfo.InvariantCulture);
                data[0] = byteCountString;

                // バーコード。
                var bc = barcode;
                bc = this.PrinterInfo == null ? ProjectCategory.TrimByteCount(bc, BarcodeLength, encoding) : this.PrinterInfo.TrimByte(bc, BarcodeLength, true);
                // Pads with '0' up to 26 bytes. Without printer info, a single-byte barcode "ABC"
                // has length 3 and 3 bytes, so PadRight(26) appends 23 zeros.
                bc = this.PrinterInfo == null ? bc.PadRight(bc.Length + BarcodeLength - encoding.GetByteCount(bc), '0') : this.PrinterInfo.PadRightByte(bc, BarcodeLength, '0');
                data[1] = bc;

                // レイアウトNo。
                var layoutNo = layout.No;
                // Zero-padded to four digits, e.g. layout 12 becomes "0012".
                var layoutNoString = layoutNo.ToString("D" + LayoutNoLength, CultureInfo.InvariantCulture);
                data[2] = layoutNoString;

                this.mData.Add(data);
            }
        }

        private void BuildTabDelimitedData(DateTime creationTime)
        {
            var encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
            encoding = encoding ?? Encoding.Default;

            var barcodes = new List<string>(this.mLayouts.Keys);
            barcodes.Sort(new SearchBarcodeComparer(encoding));
            this.mData = new List<string[]>();

            // 制作時刻。
            this.mData.Add(new[] { creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture) });

            // バーコード、レイアウトNo。
            foreach (var barcode in barcodes)
            {
                var layout = this.mLayouts[barcode];

                var data = new string[2];

                // バーコード。
                var bc = barcode;
                // Tab rows keep the trimmed barcode unpadded, have no byte count column, and write
                // the layout number without leading zeros.
                bc = this.PrinterInfo == null ? ProjectCategory.TrimByteCount(bc, BarcodeLength, encoding) : this.PrinterInfo.TrimByte(bc, BarcodeLength, true);
                data[0] = bc;

                // レイアウトNo。
                var layoutNoString = layout.No.ToString(CultureInfo.InvariantCulture);
                data[1] = layoutNoString;

                this.mData.Add(data);
            }
        }

        /// <summary>
        /// ファイルに保存します。
        /// </summary>
        /// <param name="stream">出力ストリーム。</param>
        public void Save(Stream stream)
        {
            var encoding = this.PrinterInfo == null ? null : this.PrinterInfo.Encoding;
            encoding = encoding ?? Encoding.Default;

            using (var writer = new TextFieldWriter(stream, encoding))
            {
                switch (this.mFormatType)
                {
                    case OutputFormatTypes.TabDelimited:
                    {
                        writer.Delimiter = "\t";
                        writer.LineBreak = true;
                        writer.Enclosed = false;
                        break;
                    }

                    default:
                    {
                        // An empty delimiter joins the fields directly, so fixed-length rows
                        // depend on the padding done in Build.
                        writer.Delimiter = string.Empty;
                        writer.LineBreak = true;
                        writer.Enclosed = false;
                        break;
                    }
                }

                writer.WriteFields(this.mData);
            }
        }
    }

    /// <summary>
    /// Orders by encoded byte length first, then ordinally; e.g. "Z" (1 byte) comes before "AA" (2
    /// bytes), although ordinal order alone would reverse them.
    /// </summary>
    internal class SearchBarcodeComparer : IComparer<string>
    {
        private Encoding mEncoding;

        public SearchBarcodeComparer(Encoding encoding)
        {
            this.mEncoding = encoding;
        }

        public int Compare(string x, string y)
        {
            var result = 0;

            var xcount = this.mEncoding.GetByteCount(x);
            var ycount = this.mEncoding.GetByteCount(y);
            if (xcount < ycount)
            {
                result = -1;
            }
            else if (xcount == ycount)
            {
                result = string.Compare(x, y, StringComparison.Ordinal);
            }
            else
            {
                result = 1;
            }

            return result;
        }
    }
}
