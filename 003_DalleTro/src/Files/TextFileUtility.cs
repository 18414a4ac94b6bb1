/*
 * Reads and writes delimited text as DataTable objects whose columns are all strings. Each
 * file-path overload only creates or opens the file and passes the stream to the stream overload,
 * closing the file once that returns. Writing goes through TextFieldWriter. Reading goes through
 * the Visual Basic TextFieldParser, with whitespace trimming turned off. Empty header names become
 * columns named by a braced GUID with an empty Caption; in CreateDataTableFromHeader, repeated
 * names can also be renamed this way, with the header text kept in Caption.
 */
using Microsoft.VisualBasic.FileIO;
using System;
using System.Data;
using System.IO;
using System.Text;
namespace DalleTro.Files
{
    /// <summary>
    /// テキストファイルのユーティリティ
    /// </summary>
    public class TextFileUtility
    {
        /// <summary>
        /// DataTable の内容をテキストに書き込む
        /// </summary>
        /// <param name="filePath">出力先のファイルパス</param>
        /// <param name="data">書き込む内容</param>
        /// <param name="delimiterType">区切り文字のタイプ</param>
        /// <param name="useAlternativeDelimiter">カンマ,タブの代わりに、セミコロンを優先して使う場合は、true。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="useHeader">1行目: ヘッダー</param>
        public static void WriteDataTable(
            string filePath,
            DataTable data,
            DelimiterTypes delimiterType,
            bool useAlternativeDelimiter,
            Encoding encoding,
            bool useHeader)
        {
            // File.Create replaces any existing file at the path; the using block closes it after
            // the stream overload has written the whole table.
            using (FileStream stream = File.Create(filePath))
            {
                WriteDataTable(stream, data, delimiterType, useAlternativeDelimiter, encoding, useHeader);
            }
        }

        /// <summary>
        /// DataTable の内容をテキストに書き込む
        /// </summary>
        /// <param name="stream">出力先の<see cref="Stream"/></param>
        /// <param name="data">書き込む内容</param>
        /// <param name="delimiterType">区切り文字のタイプ</param>
        /// <param name="useAlternativeDelimiter">カンマ,タブの代わりに、セミコロンを優先して使う場合は、true。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="useHeader">1行目: ヘッダー</param>
        public static void WriteDataTable(
            Stream stream,
            DataTable data,
            DelimiterTypes delimiterType,
            bool useAlternativeDelimiter,
            Encoding encoding,
            bool useHeader)
        {
            using (TextFieldWriter writer = new TextFieldWriter(stream, encoding))
            {
                // The delimiter is chosen from delimiterType together with
                // useAlternativeDelimiter, and both writer settings are made before WriteFields
                // writes the table.
                writer.Delimiter = DelimiterTypeConverter.ConvertToString(delimiterType, useAlternativeDelimiter);
                writer.LineBreak = true;
                writer.WriteFields(data, useHeader);
            }
        }

        /// <summary>
        /// 指定ファイルの1行目をテーブルのヘッダ一覧と見做し、カラム情報を設定したDataTableを返します
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="delimiterType">区切り文字</param>
        /// <param name="useAlternativeDelimiter">カンマ、タブの代わりに、セミコロンを優先して使う場合は、true。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="canDuplicate">カラム名が重複した場合、 True:""() を付けて、カラム名の重複を回避する。False:例外とする。</param>
        /// <returns>DataTable。但し、TypeはSystem.Stringしか持たない。</returns>
        public static System.Data.DataTable CreateDataTableFromHeader(
            string filePath,
            DelimiterTypes delimiterType,
            bool useAlternativeDelimiter,
            Encoding encoding,
            bool canDuplicate)
        {
            DataTable result;    // 戻り値

            using (Stream stream = File.OpenRead(filePath))
            {
                result = CreateDataTableFromHeader(stream, delimiterType, useAlternativeDelimiter, encoding, canDuplicate);
            }

            return result;
        }   // public static DataTable CreateDataTableFromHeader(

        /// <summary>
        /// ストリームの1行目をテーブルのヘッダ一覧と見做し、カラム情報を設定したDataTableを返します
        /// </summary>
        /// <param name="stream">Stream</param>
        /// <param name="delimiterType">区切り文字</param>
        /// <param name="useAlternativeDelimiter">カンマ、タブの代わりに、セミコロンを優先して使う場合は、true。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="canDuplicate">カラム名が重複した場合、 True:""() を付けて、カラム名の重複を回避する。False:例外とする。</param>
        /// <returns>DataTable。但し、Typeは<see cref="string"/>しか持たない。</returns>
        public static System.Data.DataTable CreateDataTableFromHeader(
            Stream stream,
            DelimiterTypes delimiterType,
            bool useAlternativeDelimiter,
            Encoding encoding,
            bool canDuplicate)
        {
            // An InvariantCulture locale keeps the table's culture-sensitive string comparisons
            // independent of the machine's current culture.
            DataTable result = new DataTable();    // 戻り値
            result.Locale = System.Globalization.CultureInfo.InvariantCulture;

            using (TextFieldParser parser = new TextFieldParser(stream, encoding))
            {
                // Leading and trailing spaces in header names are kept, so " A" and "A" become two
                // different columns.
                parser.TrimWhiteSpace = false;
                parser.TextFieldType = FieldType.Delimited;
                string delimiter = DelimiterTypeConverter.ConvertToString(delimiterType, useAlternativeDelimiter);
                parser.SetDelimiters(delimiter);

                // An empty stream yields a table with no columns; otherwise only the first record
                // is read, and the rest of the stream is left unread.
                if (parser.EndOfData == false)
                {
                    long lineNumber = parser.LineNumber;

                    string[] headers = parser.ReadFields();

                    foreach (string headerColumnName in headers)
                    {
                        // An empty header cannot serve as a column name more than once, so it gets
                        // a unique GUID name in braces, and the empty Caption records that the
                        // original header was blank.
                        if (string.IsNullOrEmpty(headerColumnName))
                        {
                            string uniqueName = Guid.NewGuid().ToString("B");
                            DataColumn column = result.Columns.Add(uniqueName, typeof(string));
                            column.Caption = string.Empty;
                        }
                        else
                        {
                            try
                            {
                                // A repeated header name makes Add throw DuplicateNameException,
                                // which is handled below according to canDuplicate.
                                result.Columns.Add(headerColumnName, typeof(string));
                            }
                            catch (DuplicateNameException)
                            {
                                if (canDuplicate)
                                {
                                    // With canDuplicate, the repeat gets a GUID column name and
                                    // keeps its header text as Caption; for example, headers A,A
                                    // give a column A and a GUID-named column captioned A.
                                    string uniqueName = System.Guid.NewGuid().ToString("B");
                                    DataColumn column = result.Columns.Add(uniqueName, typeof(string));
                                    column.Caption = headerColumnName;
                                }
                                else
                                {
                                    // Without canDuplicate, the exception propagates to the
                                    // caller, and the partly built table is discarded.
                                    throw;
                                }
                            }
                        }
                    }
                }
            }

            return result;
        }   // public static DataTable CreateDataTableFromHeader(


        /// <summary>
        /// ファイルを、System.Data.DataTable と見做し、DataTable に読み込む
        /// 注: カラムは、全て System.String とする。
        /// </summary>
        /// <param name="filePath">ファイルパス</param>
        /// <param name="delimiterType">区切り文字のタイプ</param>
        /// <param name="useAlternativeDelimiter">カンマ,タブの代わりに、セミコロンを優先して使う場合は、true。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="useHeader">1行目: ヘッダー</param>
        /// <returns>DataTable。全データは、System.String でのみ構成される。</returns>
        public static DataTable ReadToDataTable(
            string filePath,
            DelimiterTypes delimiterType,
            bool useAlternativeDelimiter,
            Encoding encoding,
            bool useHeader)
        {
            DataTable result;    // 戻り値

            // The file is only opened for reading, and it stays open until the whole table has
            // been read.
            using (Stream stream = File.OpenRead(filePath))
            {
                result = ReadToDataTable(stream, delimiterType, useAlternativeDelimiter, encoding, useHeader);
            }

            return result;
        }

        /// <summary>
        /// ストリームの内容を、System.Data.DataTable と見做し、DataTable に読み込む
        /// 注: カラムは、全て System.String とする。
        /// </summary>
        /// <param name="stream">出力先の<see cref="System.IO.Stream"/></param>
        /// <param name="delimiterType">区切り文字のタイプ</param>
        /// <param name="useAlternativeDelimiter">カンマ,タブの代わりに、セミコロンを優先して使う場合は、true。</param>
        /// <param name="encoding">エンコーディング</param>
        /// <param name="useHeader">1行目: ヘッダー</param>
        /// <returns>DataTable。全データは、System.String でのみ構成される。</returns>
        public static DataTable ReadToDataTable(
            Stream stream,
            DelimiterTypes delimiterType,
            bool useAlternativeDelimiter,
            Encoding encoding,
            bool useHeader)
        {
            DataTable result = new DataTable();    // 戻り値
            result.Locale = System.Globalization.CultureInfo.InvariantCulture;

            using (TextFieldParser parser = new TextFieldParser(stream, encoding))
            {
                // Only Comma, Tab and Space are parsed as delimited fields; any other type,
                // DelimiterTypes.Nothing included, reads each line as a single field.
                parser.TrimWhiteSpace = false;
                // パーサーの設定
                switch (delimiterType)
                {
                    case DelimiterTypes.Comma:
                    case DelimiterTypes.Tab:
                    case DelimiterTypes.Space:
                        parser.TextFieldType = FieldType.Delimited;
                        string delimiter = DelimiterTypeConverter.ConvertToString(delimiterType, useAlternativeDelimiter);
                        parser.SetDelimiters(delimiter);
                        break;

                    // DelimiterType.Nothing と　デフォルト 
                    default:
                        parser.TextFieldType = FieldType.FixedWidth;
                        // A single width of -1 makes the one field run to the end of the line, so
                        // each line becomes a one-value row.
                        parser.FieldWidths = new int[] { -1 };
                        break;
                }

                while (parser.EndOfData == false)
                {
                    long lineNumber = parser.LineNumber;
                    string[] fields = parser.ReadFields();
                    if (useHeader)
                    {
                        if (lineNumber == 1)
                        {
                            // ヘッダー問題はトランケートしておき、行書き込み末に吸収
                            foreach (string headerColumnName in fields)
                            {
                                // Blank headers get a GUID name and an empty Caption, as in
                                // CreateDataTableFromHeader, but a repeated non-empty name is not
                                // caught here, so Add throws DuplicateNameException out of the
                                // method.
                                if (string.IsNullOrEmpty(headerColumnName))
                                {
                                    string uniqueName = Guid.NewGuid().ToString("B");
                                    DataColumn column = result.Columns.Add(uniqueName, typeof(string));
                                    column.Caption = string.Empty;
                                }
                                else
                                {
                                    result.Columns.Add(headerColumnName, typeof(string));
                                }
                            }
                        }
                        else
                        {
                            // Fields beyond the header count are dropped: with 3 columns and
                            // fields a,b,c,d,e, only a,b,c are stored.
                            if (result.Columns.Count < fields.Length)
                            {
                                string[] newItemArray = new string[result.Columns.Count];
                                Array.Copy(fields, newItemArray, newItemArray.Length);
                                result.Rows.Add(newItemArray);  // ヘッダーが間に合ってない、ヘッダー側がトランケートされている可能性大
                            }
                            else
                            {
                                // A row shorter than the header is added as it is, and the
                                // remaining columns take their default value.
                                result.Rows.Add(fields);
                            }
                        }
                    }
                    else
                    {
                        // Without a header, the column count grows to the widest row seen so far;
                        // for example, rows of 2 and then 4 fields add two columns and then two
                        // more. A null name makes the collection assign default names such as
                        // Column1 and Column2.
                        for (int i = fields.Length, count = result.Columns.Count; count < i; count++)
                        {
                            result.Columns.Add(null, typeof(string));
                        }
                        // Rows added before a wider row hold DBNull in the columns that were added
                        // later.
                        result.Rows.Add(fields);
                    }
                }
            }

            return result;
        }
    }   // public class TextFileUtility
}
