/*
 * Validates preset table records against byte-length limits, sorts them by preset number, turns
 * each into a row of string fields in fixed-length or tab-delimited form, and writes the rows to a
 * stream. Callers add records with AddPresetTableRecord, then call Build with a format, then Save.
 * mData is set only by Build, so Build must run before Save. Byte lengths are measured in the
 * printer's encoding, or in Encoding.Default when there is no device or printer info. The same
 * file also defines the row comparer used for sorting, and a small type that formats a currency
 * font entry as a name, a comma and a three-digit number.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Data;
using System.Globalization;
using System.Text;
using DalleTro.Elements;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.CommandBuilder
{
    /// <summary>
    /// プリセットテーブルデータを作成します。
    /// </summary>
    public class PresetTableDataBuilder
    {
        /// <summary>
        /// プリセット番号桁数の最大値を取得します。
        /// </summary>
        public const int PresetNoLength = 4;

        /// <summary>
        /// プリセット名称桁数の最大値を取得します。
        /// </summary>
        public const int PresetNameLength = 16;

        /// <summary>
        /// レイアウト番号桁数の最大値を取得します。
        /// </summary>
        public const int LayoutNoLength = 4;

        /// <summary>
        /// プリセット番号予約テーブル定義。
        /// </summary>
        private PresetTableDefinition mPresetNoDefinition;

        /// <summary>
        /// プリセット名称予約テーブル定義。
        /// </summary>
        private PresetTableDefinition mPresetNameDefinition;

        /// <summary>
        /// レイアウト番号予約テーブル定義。
        /// </summary>
        private PresetTableDefinition mLayoutNoDefinition;

        /// <summary>
        /// ユーザ定義テーブルの一覧。
        /// </summary>
        private IList<PresetTableDefinition> mUserDefinitions;

        /// <summary>
        /// デバイス情報。
        /// </summary>
        private DeviceInfo mDeviceInfo;

        /// <summary>
        /// プリセットテーブルのレコード一覧。
        /// </summary>
        private List<DataRow> mPresetTableRecords;

        /// <summary>
        /// 出力データ。
        /// </summary>
        private List<string[]> mData;

        /// <summary>
        /// 出力フォーマット種別。
        /// </summary>
        private OutputFormatTypes mFormatType;

        /// <summary>
        /// 複数レイアウトタイプかどうか。
        /// </summary>
        private bool mMultiLayout;

        /// <summary>
        /// PresetTableDataBuilder クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="presetNoDefinition">プリセット番号予約テーブル定義。</param>
        /// <param name="presetNameDefinition">プリセット名称予約テーブル定義。</param>
        /// <param name="layoutNoDefinition">レイアウト番号予約テーブル定義。</param>
        /// <param name="userDefinitions">ユーザ定義テーブルの一覧。</param>
        /// <param name="deviceInfo">デバイス情報。</param>
        /// <param name="mulitLayout">複数レイアウトタイプかどうか。</param>
        public PresetTableDataBuilder(PresetTableDefinition presetNoDefinition, PresetTableDefinition presetNameDefinition, PresetTableDefinition layoutNoDefinition, IList<PresetTableDefinition> userDefinitions, DeviceInfo deviceInfo, bool mulitLayout)
        {
            mPresetNoDefinition = presetNoDefinition;
            mPresetNameDefinition = presetNameDefinition;
            mLayoutNoDefinition = layoutNoDefinition;
            mUserDefinitions = userDefinitions;
            mDeviceInfo = deviceInfo;

            // Records are kept in the order they were added; Build sorts a copy, so this list
            // stays in insertion order and Build can be called again.
            mPresetTableRecords = new List<DataRow>();
            // FixedLength stays in effect until Build stores the format it actually built, and
            // Save reads it from there.
            mFormatType = OutputFormatTypes.FixedLength;
            mMultiLayout = mulitLayout;
        }

        /// <summary>
        /// プリセットテーブルにレコードを追加します。
        /// </summary>
        /// <param name="record">追加するプリセットテーブルデータ。</param>
        public void AddPresetTableRecord(DataRow record)
        {
            // プリセット番号のチェック
            Encoding encoding = PrinterInfo?.Encoding ?? Encoding.Default;
            string presetNo = Convert.ToString(record[mPresetNoDefinition.Name]);
            // The definition's own validation runs before the byte-length check, and any exception
            // from it propagates, so the record is not added.
            mPresetNoDefinition.ValidateInputValue(presetNo);
            // The limit is counted in encoded bytes, not characters. In an encoding with two bytes
            // per full-width character, two such characters count as 4 and pass, while three count
            // as 6 and are rejected.
            int presetNoByteCount = encoding.GetByteCount(presetNo);
            if (presetNoByteCount > PresetNoLength)
            {
                // Leading spaces are stripped from the display name only for the error message.
                string presetNoDisplayName = mPresetNoDefinition.DisplayName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError, presetNoDisplayName, PresetNoLength);
                throw new ArgumentException(message);
            }

            // プリセット名称のチェック
            string presetName = Convert.ToString(record[mPresetNameDefinition.Name]);
            mPresetNameDefinition.ValidateInputValue(presetName);
            int presetNameByteCount = encoding.GetByteCount(presetName); 
            if (presetNameByteCount > PresetNameLength)
            {
                string presetNameDisplayName = mPresetNameDefinition.DisplayName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError, presetNameDisplayName, PresetNameLength);
                throw new ArgumentException(message);
            }

            // レイアウト番号のチェック
            string layoutNo = Convert.ToString(record[mLayoutNoDefinition.Name]);
            mLayoutNoDefinition.ValidateInputValue(layoutNo);
            int layoutNoByteCount = encoding.GetByteCount(layoutNo); 
            if (layoutNoByteCount > LayoutNoLength)
            {
                string layoutNoDisplayName = mLayoutNoDefinition.DisplayName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError, layoutNoDisplayName, LayoutNoLength);
                throw new ArgumentException(message);
            }

            // ユーザー定義テーブルのチェック
            foreach (PresetTableDefinition def in mUserDefinitions)
            {
                // User-defined columns get no ValidateInputValue call; only their byte count is
                // checked, against each definition's own Length.
                string value = Convert.ToString(record[def.Name]);
                int byteCount = encoding.GetByteCount(value); 
                if (byteCount > def.Length)
                {
                    string displayName = def.DisplayName.TrimStart(' ');
                    string message = string.Format(CultureInfo.InvariantCulture,
                        ErrorMessage.InputValueExceedMaximumDigitsError, displayName, def.Length);
                    throw new ArgumentException(message);
                }
            }

            // The record is added only after every check above has passed, so a rejected record
            // leaves the list unchanged.
            mPresetTableRecords.Add(record);
        }

        /// <summary>
        /// プリンタ情報を取得します。
        /// </summary>
        protected PrinterInfo PrinterInfo => mDeviceInfo?.PrinterInfo;

        /// <summary>
        /// プリセットテーブルデータを作成します。
        /// </summary>
        /// <param name="formatType">出力フォーマット種別。</param>
        public void Build(OutputFormatTypes formatType)
        {
            // Only these two formats rebuild mData; for any other value, mData keeps whatever it
            // held before.
            switch (formatType)
            {
                case OutputFormatTypes.FixedLength:
                    BuildFixedLengthData();
                    break;
                case OutputFormatTypes.TabDelimited:
                    BuildTabDelimitedData();
                    break;
            }
            // The format is recorded so that Save configures the writer to match the rows just
            // built.
            mFormatType = formatType;
        }

        /// <summary>
        /// プリセットテーブルデータを、固定文字列で生成します。
        /// </summary>
        private void BuildFixedLengthData()
        {
            PrinterInfo printerInfo = PrinterInfo;

            // ソート
            List<DataRow> records = new List<DataRow>(mPresetTableRecords);
            // Rows are sorted by preset number in ascending order. List.Sort is not stable, so
            // records sharing a preset number may come out in any order.
            records.Sort(new PresetTableDataComparer(mPresetNoDefinition));

            // フォーマット作成
            mData = new List<string[]>();
            int userDefinitionsCount = mUserDefinitions.Count;
            foreach (DataRow record in records)
            {
                // 値取得
                string[] row = new string[3 + userDefinitionsCount];
                int c = 0;

                // プリセット番号(有効桁数)
                int presetNo = (int)record[mPresetNoDefinition.Name];
                string presetNoLength = PresetNoLength.ToString();
                // The "D4" format zero-pads but never truncates, so 7 becomes "0007" and 12345
                // stays "12345".
                string presetNoString = presetNo.ToString("D" + presetNoLength, CultureInfo.InvariantCulture);
                row[c] = presetNoString;
                c++;

                // プリセット名称(ブランクフィル)
                string presetName = Convert.ToString(record[mPresetNameDefinition.Name]);
                // The name goes through TrimByte and PadRightByte with a width of PresetNameLength
                // and a fill character of '\0'. That makes this field a fixed byte width, as the
                // fixed-length output needs.
                presetName = printerInfo.TrimByte(presetName, PresetNameLength, true);
                presetName = printerInfo.PadRightByte(presetName, PresetNameLength, '\0');
                row[c] = presetName;
                c++;

                // レイアウト番号(単一レイアウトは("D4"); 複数レイアウトは(ブランクフィル))
                string layoutNo = Convert.ToString(record[mLayoutNoDefinition.Name]);
                if (!mMultiLayout)
                {
                    // In single-layout mode the layout number must parse as an integer, or
                    // int.Parse throws FormatException. "3" becomes "0003".
                    int layoutNoInteger = int.Parse(layoutNo, CultureInfo.InvariantCulture);
                    layoutNo = layoutNoInteger.ToString("D" + LayoutNoLength, CultureInfo.InvariantCulture);
                }
                else
                {
                    // No TrimByte call is made before padding here; AddPresetTableRecord has
                    // already limited this value to LayoutNoLength bytes.
                    layoutNo = printerInfo.PadRightByte(layoutNo, LayoutNoLength, '\0');
                }
                // In multi-layout mode the value is blank-filled to its width, without zero padding.
                row[c] = layoutNo;
                c++;

                // ユーザー定義情報(ブランクフィル)
                foreach (PresetTableDefinition def in mUserDefinitions)
                {
                    string value = Convert.ToString(record[def.Name]);
                    // Each user field is trimmed and padded to its own definition's Length, not to
                    // a shared width.
                    value = printerInfo.TrimByte(value, def.Length, true);
                    value = printerInfo.PadRightByte(value, def.Length, '\0');
                    row[c] = value;
                    c++;
                }

                // 出力データに追加
                mData.Add(row);
            }
        }

        /// <summary>
        /// プリセットテーブルデータをタブ区切りで生成します。
        /// </summary>
        private void BuildTabDelimitedData()
        {
            PrinterInfo printerInfo = PrinterInfo;

            // ソート
            List<DataRow> records = new List<DataRow>(mPresetTableRecords);
            // Sorting works the same way as in the fixed-length builder.
            records.Sort(new PresetTableDataComparer(mPresetNoDefinition));

            // フォーマット作成
            mData = new List<string[]>();
            int userDefinitionsCount = mUserDefinitions.Count;
            foreach (DataRow record in records)
            {
                // 値取得
                string[] row = new string[3 + userDefinitionsCount];
                int c = 0;

                // プリセット番号(有効桁数)
                int presetNo = (int)record[mPresetNoDefinition.Name];
                string presetNoLength = PresetNoLength.ToString();
                string presetNoString = presetNo.ToString("D" + presetNoLength, CultureInfo.InvariantCulture);
                row[c] = presetNoString;
                c++;

                // プリセット名称
                string presetName = Convert.ToString(record[mPresetNameDefinition.Name]);
                // In tab-delimited output the name is trimmed but not padded, so field widths vary
                // and the tab delimiter separates them.
                presetName = printerInfo.TrimByte(presetName, PresetNameLength, true);
                row[c] = presetName;
                c++;

                // レイアウト番号(単一レイアウトは("D4"))
                string layoutNo = Convert.ToString(record[mLayoutNoDefinition.Name]);
                if (!mMultiLayout)
                {
                    int layoutNoInteger = int.Parse(layoutNo, CultureInfo.InvariantCulture);
                    // PresetNoLength is used here; it equals LayoutNoLength (both are 4), so "3"
                    // becomes "0003" just as in fixed-length output.
                    layoutNo = layoutNoInteger.ToString("D" + PresetNoLength, CultureInfo.InvariantCulture);
                }
                // In multi-layout mode the layout number text is written as stored, with no
                // padding.
                row[c] = layoutNo;
                c++;

                // ユーザー定義情報
                foreach (PresetTableDefinition def in mUserDefinitions)
                {
                    string value = Convert.ToString(record[def.Name]);
                    // User values are only trimmed to their definition's Length, with no fill
                    // character.
                    value = printerInfo.TrimByte(value, def.Length, true);
                    row[c] = value;
                    c++;
                }

                // 出力データに追加
                mData.Add(row);
            }
        }

        /// <summary>
        /// 指定したストリームにプリセットテーブルデータを書き込みます。
        /// </summary>
        /// <param name="stream">データの書き込み先のストリーム。</param>
        public void Save(Stream stream)
        {
            // This uses the same encoding fallback as AddPresetTableRecord, so the byte limits
            // checked there apply to the bytes written here.
            Encoding encoding = PrinterInfo?.Encoding ?? Encoding.Default;
            using (TextFieldWriter writer = new TextFieldWriter(stream, encoding))
            {
                // Tab-delimited output separates fields with a tab and breaks lines between rows.
                // Fixed-length output sets no delimiter and no line break, so field and record
                // boundaries come only from the padded widths.
                switch (mFormatType)
                {
                    case OutputFormatTypes.TabDelimited:
                        {
                            writer.Delimiter = "\t";
                            writer.LineBreak = true;
                            writer.Enclosed = false;
                        }
                        break;
                    case OutputFormatTypes.FixedLength:
                    // Any value other than TabDelimited is written with the fixed-length settings.
                    default:
                        {
                            writer.Delimiter = string.Empty;
                            writer.LineBreak = false;
                            writer.Enclosed = false;
                        }
                        break;
                }
                writer.WriteFields(mData);
            }
        }
    }

    /// <summary>
    /// プリセットテーブルのレコード情報を比較する機能を提供します。
    /// </summary>
    internal class PresetTableDataComparer : IComparer<DataRow>
    {
        /// <summary>
        /// プリセット番号予約テーブル定義。
        /// </summary>
        private PresetTableDefinition mPresetNoDefinition;

        /// <summary>
        /// PresetTableDataComparer クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="presetNoDefinition">プリセット番号予約テーブル定義。</param>
        public PresetTableDataComparer(PresetTableDefinition presetNoDefinition)
        {
            mPresetNoDefinition = presetNoDefinition;
        }

        /// <summary>
        /// 同じ型の 2 つのオブジェクトを比較し、1 つ目のオブジェクトが 2 つめのオブジェクトより小さいか、
        /// 大きいか、または等しいかを示す整数を返します。
        /// </summary>
        /// <param name="x">比較する 1 つ目のオブジェクト。</param>
        /// <param name="y">比較する 2 つ目のオブジェクト。</param>
        /// <returns>
        /// 値のメリット
        /// 意味
        /// 0 より小さい
        /// x &lt; y
        /// 0
        /// x = y
        /// 0 より大きい
        /// x &gt; y
        /// </returns>
        public int Compare(DataRow x, DataRow y)
        {
            // 型変換
            int xomparer;
            int ycomparer;
            string columnName = mPresetNoDefinition.Name;
            // A missing column, DBNull or non-int value makes the lookup or cast throw, and the
            // row is then treated as preset number 0, so it sorts first.
            try { xomparer = (int)x[columnName]; } catch { xomparer = 0; }
            try { ycomparer = (int)y[columnName]; } catch { ycomparer = 0; }

            // 戻り値
            int result = xomparer - ycomparer;
            return result;
        }
    }

    /// <summary>
    /// 通貨マークフォント定義を表します。
    /// </summary>
    public class CurrencySymbolFontData
    {
        #region 定数

        /// <summary>
        /// 通貨フォント定義ファイルで、通貨マークフォント番号のフォーマットで使用する桁数。
        /// </summary>
        private const int FontNoLength = 3;

        #endregion

        #region フィールド

        /// <summary>
        /// 通貨フォントの定義情報として使用するファイル名などの文字列。
        /// </summary>
        private string mFontName;

        /// <summary>
        /// 通貨フォントの定義情報として使用する通貨フォント番号の文字列。
        /// </summary>
        private string mFontNo;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// CurrencySymbolFontData クラスの新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="fontName">通貨フォントの定義情報として使用するファイル名などの文字列。</param>
        /// <param name="fontNo">通貨フォントの定義情報として使用する通貨フォント番号。</param>
        public CurrencySymbolFontData(string fontName, int fontNo)
        {
            mFontName = fontName;
            // This builds the format string "{0:D3}". Font number 7 becomes "007", and 1234 stays
            // "1234" because D pads but never truncates.
            string fontNoFormat = "{0:D" + FontNoLength.ToString("D", CultureInfo.InvariantCulture) + "}";
            mFontNo = string.Format(CultureInfo.InvariantCulture, fontNoFormat, fontNo);
        }

        #endregion

        #region メソッド

        /// <summary>
        /// 通貨フォント定義ファイルの印刷データを取得します。
        /// </summary>
        /// <returns>通貨フォント定義ファイルの印刷データ。</returns>
        public string GetData()
        {
            // Name and number are joined with a single comma; a name "ABC" with font number 7
            // yields "ABC,007".
            string printData = string.Empty;
            printData += mFontName;
            printData += ",";
            printData += mFontNo;
            return printData;
        }

        #endregion
    }
}
