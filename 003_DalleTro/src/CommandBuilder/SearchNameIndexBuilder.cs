/*
 * Builds and writes an index of layouts sorted by search name, each row giving the search name,
 * the layout number and the layout name. AddLayout collects layouts that have a search name. Build
 * sorts a copy and fills rows in fixed-length or tab-delimited form. Save writes the rows from the
 * last Build using the printer info's encoding or Encoding.Default, and the first row is the
 * creation time.
 */
namespace DalleTro.CommandBuilder
{
    using System;
    using System.Collections.Generic;
    using System.Globalization;
    using System.IO;
    using System.Text;
    using DalleTro.Files;
    using DalleTro.PrinterInfos;
    using DalleTro.Projects;

    /// <summary>
    /// Search name(Layout name)優先インデックスデータビルダー。
    /// </summary>
    public class SearchNameIndexBuilder
    {
        private const string DateTimeFormat = "MMddHHmm";
        /// <summary>
        /// Fixed-length widths: the search name takes 8 bytes, the layout number 4 digits, and the
        /// layout name 16 bytes.
        /// </summary>
        private const int SearchNameLength = 8;
        private const int LayoutNoLength = 4;
        private const int LayoutNameLength = 16;

        private DeviceInfo mDeviceInfo;
        /// <summary>
        /// Insertion order is kept and there is no duplicate check, so the same search name can
        /// appear in several rows.
        /// </summary>
        private List<ProjectLayout> mLayouts;
        private List<string[]> mData;
        private OutputFormatTypes mFormatType;

        /// <summary>
        /// Initializes a new instance of the SearchNameIndexBuilder class.
        /// </summary>
        /// <param name="deviceInfo">対象デバイス情報。</param>
        public SearchNameIndexBuilder(DeviceInfo deviceInfo)
        {
            this.mDeviceInfo = deviceInfo;
            this.mLayouts = new List<ProjectLayout>();
            this.mFormatType = OutputFormatTypes.FixedLength;
        }

        /// <summary>
        /// 現在のビルドデータのレコード数を返します。
        /// </summary>
        /// <value>レコード数。</value>
        public int RecordCount
        {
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
        public void AddLayout(ProjectLayout layout)
        {
            // Layouts with a null or empty search name are left out of the index.
            if (!string.IsNullOrEmpty(layout.SearchName))
            {
                this.mLayouts.Add(layout);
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

            // Stored even if neither case ran, which leaves the earlier rows in place.
            this.mFormatType = formatType;
        }

        private void BuildFixedLengthData(DateTime creationTime)
        {
            var info = this.PrinterInfo;
            // Sorts a copy so the order in which layouts were added to mLayouts stays unchanged.
            var layouts = new List<ProjectLayout>(this.mLayouts);
            layouts.Sort(new LayoutSearchNameComparer());
            this.mData = new List<string[]>();

            // 制作時刻。
            this.mData.Add(new[] { creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture) });

            // サーチネーム、No、レイアウト名。
            foreach (var layout in layouts)
            {
                var data = new string[3];

                // サーチネーム。
                var searchName = layout.SearchName;
                searchName = info.TrimByte(searchName, SearchNameLength, true);
                // Padded with NUL characters, not spaces, up to 8 bytes as the printer info
                // measures them.
                searchName = info.PadRightByte(searchName, SearchNameLength, '\0');
                data[0] =  searchName;

                // レイアウトNo。
                var layoutNo = layout.No;
                // Zero-padded to four digits, e.g. layout 7 gives "0007".
                var layoutNoString = layoutNo.ToString("D" + LayoutNoLength, CultureInfo.InvariantCulture);
                data[1] = layoutNoString;

                // レイアウト名。
                var layoutName = layout.Name;
                layoutName = info.TrimByte(layoutName, LayoutNameLength, true);
                // The layout name gets the same trim and NUL padding, to 16 bytes.
                layoutName = info.PadRightByte(layoutName, LayoutNameLength, '\0');
                data[2] = layoutName;

                this.mData.Add(data);
            }
        }

        private void BuildTabDelimitedData(DateTime creationTime)
        {
            var info = this.PrinterInfo;
            var layouts = new List<ProjectLayout>(this.mLayouts);
            layouts.Sort(new LayoutSearchNameComparer());
            this.mData = new List<string[]>();

            // 制作時刻。
            this.mData.Add(new[] { creationTime.ToString(DateTimeFormat, CultureInfo.InvariantCulture) });

            // サーチネーム、No、レイアウト名。
            foreach (var layout in layouts)
            {
                var data = new string[3];

                // サーチネーム。
                var searchName = layout.SearchName;
                // The tab form only trims: there is no padding, and the layout number below has no
                // leading zeros.
                searchName = info.TrimByte(searchName, SearchNameLength, true);
                data[0] =  searchName;

                // レイアウトNo。
                var layoutNoString = layout.No.ToString(CultureInfo.InvariantCulture);
                data[1] = layoutNoString;

                // レイアウト名。
                var layoutName = layout.Name;
                layoutName = info.TrimByte(layoutName, LayoutNameLength, true);
                data[2] = layoutName;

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
                        // Fields are joined with no delimiter, so the fixed widths from Build keep
                        // the columns aligned.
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
    /// Compares search names ordinally while ignoring case, so "abc" and "ABC" tie and the layout
    /// number breaks the tie: layout 3 sorts before layout 5 because 3 - 5 = -2.
    /// </summary>
    internal class LayoutSearchNameComparer : IComparer<ProjectLayout>
    {
        public int Compare(ProjectLayout x, ProjectLayout y)
        {
            var result = string.Compare(x.SearchName, y.SearchName, StringComparison.OrdinalIgnoreCase);
            if (result == 0)
            {
                result = x.No - y.No;
            }

            return result;
        }
    }
}
