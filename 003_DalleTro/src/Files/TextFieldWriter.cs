/*
 * Writes records as delimited text that TextFieldParser can read back: each record's fields are
 * joined by the delimiter, quoted where needed and ended with CRLF. Both WriteFields overloads
 * pass each record to WriteRecord, which formats every field with Format, and flush the writer at
 * the end. Dispose closes the writer and with it the underlying stream. Delimiter, LineBreak and
 * Enclosed can change between calls and apply to records written afterwards.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Text;

namespace DalleTro.Files
{
    /// <summary>
    /// 区切り文字で区切ったテキストファイルを書き込むクラスです。
    /// (Microsoft.VisualBasic.FileIO.TextFieldParser で読み込める形式で書き込みます)
    /// </summary>
    public class TextFieldWriter : IDisposable
    {
        private const string Quote = "\"";
        /// <summary>
        /// Records end with CRLF on every platform, not with Environment.NewLine.
        /// </summary>
        private const string NewLine = "\r\n";

        private TextWriter mWriter;
        private string mDelimiter;
        private bool mLineBreak;
        private bool mEnclosed;

        /// <summary>
        /// ストリームに書き込む TextFieldWriter クラスのインスタンスを初期化します。
        /// 破棄するとストリームも閉じます。
        /// </summary>
        /// <param name="stream">書き込み先のストリーム</param>
        /// <param name="encoding">エンコーディング</param>
        public TextFieldWriter(Stream stream, Encoding encoding)
        {
            // 機器が読むファイルなので、UTF-8 でも BOM は書きません
            mWriter = new StreamWriter(stream, encoding is UTF8Encoding ? new UTF8Encoding(false) : encoding);
            // The defaults give comma-separated lines, quoting a field only where it needs it.
            mDelimiter = ",";
            mLineBreak = true;
            mEnclosed = false;
        }

        /// <summary>
        /// ファイルに書き込む TextFieldWriter クラスのインスタンスを初期化します。既存のファイルは上書きします。
        /// </summary>
        /// <param name="path">ファイルのパス</param>
        /// <param name="encoding">エンコーディング</param>
        public TextFieldWriter(string path, Encoding encoding)
            : this(new FileStream(path, FileMode.Create, FileAccess.Write), encoding)
        {
        }

        /// <summary>
        /// フィールドの区切り文字。空文字列の場合はフィールドを続けて書き込みます。
        /// </summary>
        public string Delimiter
        {
            get { return mDelimiter; }
            // Null is stored as empty so Format can read the delimiter's length without a null
            // check.
            set { mDelimiter = value ?? string.Empty; }
        }

        /// <summary>
        /// レコードごとに改行するかどうか。
        /// </summary>
        public bool LineBreak
        {
            get { return mLineBreak; }
            set { mLineBreak = value; }
        }

        /// <summary>
        /// すべてのフィールドを引用符で囲むかどうか。
        /// false の場合も、区切り文字や改行を含むフィールド、引用符で始まるフィールドは、読み戻せるように引用符で囲みます。
        /// </summary>
        public bool Enclosed
        {
            get { return mEnclosed; }
            set { mEnclosed = value; }
        }

        /// <summary>
        /// レコードの一覧を書き込みます。
        /// </summary>
        /// <param name="records">レコード(フィールドの配列)の一覧</param>
        public void WriteFields(IEnumerable<string[]> records)
        {
            foreach (string[] record in records)
            {
                WriteRecord(record);
            }
            // Flushing pushes the buffered text to the stream without closing it, so more records
            // can follow.
            mWriter.Flush();
        }

        /// <summary>
        /// DataTable の行を書き込みます。
        /// </summary>
        /// <param name="data">書き込むデータ</param>
        public void WriteFields(DataTable data)
        {
            WriteFields(data, false);
        }

        /// <summary>
        /// DataTable の行を書き込みます。
        /// </summary>
        /// <param name="data">書き込むデータ</param>
        /// <param name="header">true の場合、1行目に列名(Caption)を書き込む</param>
        public void WriteFields(DataTable data, bool header)
        {
            int count = data.Columns.Count;
            if (header)
            {
                string[] names = new string[count];
                for (int i = 0; i < count; i++)
                {
                    names[i] = data.Columns[i].Caption;
                }
                WriteRecord(names);
            }
            foreach (DataRow row in data.Rows)
            {
                // Deleted rows are skipped because reading their values throws
                // DeletedRowInaccessibleException.
                if (row.RowState == DataRowState.Deleted)
                {
                    continue;
                }
                string[] fields = new string[count];
                for (int i = 0; i < count; i++)
                {
                    object value = row[i];
                    // DBNull becomes an empty field, and the invariant culture keeps numbers and
                    // dates independent of machine settings, e.g. 1.5 stays 1.5 rather than 1,5.
                    fields[i] = (value == null || value == DBNull.Value) ? string.Empty : Convert.ToString(value, System.Globalization.CultureInfo.InvariantCulture);
                }
                WriteRecord(fields);
            }
            mWriter.Flush();
        }

        private void WriteRecord(string[] fields)
        {
            for (int i = 0; i < fields.Length; i++)
            {
                // The delimiter goes before every field but the first, so three fields get two
                // delimiters and an empty array writes only the line break.
                if (i > 0)
                {
                    mWriter.Write(mDelimiter);
                }
                mWriter.Write(Format(fields[i] ?? string.Empty));
            }
            // With LineBreak off, consecutive records run together on one line.
            if (mLineBreak)
            {
                mWriter.Write(NewLine);
            }
        }

        private string Format(string field)
        {
            bool enclose = mEnclosed;
            // With an empty delimiter, fields are quoted only when Enclosed is set. With delimiter
            // ",": a,"b" contains the delimiter and becomes "a,""b""", while x"y is written as is
            // because it neither contains the delimiter nor starts with a quote.
            if (!enclose && mDelimiter.Length > 0)
            {
                enclose = field.Contains(mDelimiter) || field.IndexOf('\r') >= 0 || field.IndexOf('\n') >= 0
                    || field.StartsWith(Quote, StringComparison.Ordinal);
            }
            if (!enclose)
            {
                return field;
            }
            // Doubling inner quotes is the escape TextFieldParser undoes when reading quoted
            // fields.
            return Quote + field.Replace(Quote, Quote + Quote) + Quote;
        }

        /// <summary>
        /// 書き込みを終了し、ストリームを閉じます。
        /// </summary>
        public void Dispose()
        {
            // Nulling the writer makes further Dispose calls do nothing; disposing the
            // StreamWriter also closes the stream it wraps.
            if (mWriter != null)
            {
                mWriter.Dispose();
                mWriter = null;
            }
        }
    }
}
