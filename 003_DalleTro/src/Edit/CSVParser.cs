/*
 * Splits one line of comma-separated text into fields with the Visual Basic TextFieldParser,
 * removing enclosing quotes and keeping whitespace around each field as it is.
 */
using System.Collections.Generic;
using System.IO;
using Microsoft.VisualBasic.FileIO;

namespace DalleTro.Files
{
    /// <summary>区切り文字で区切られた1行の文字列を項目に分割するクラスです。</summary>
    public static class CSVParser
    {
        /// <summary>区切り文字の種類</summary>
        public enum Delimiter
        {
            /// <summary>カンマ</summary>
            Comma,
        }

        /// <summary>1行の文字列を項目に分割します。二重引用符で囲まれた項目は引用符を外し、項目内の区切り文字を保ちます。</summary>
        /// <param name="line">1行の文字列</param>
        /// <param name="delimiter">区切り文字</param>
        /// <returns>項目の一覧。空の行は null</returns>
        /// <exception cref="MalformedLineException">引用符の対応が取れない場合</exception>
        public static List<string> LoadFromLineString(string line, Delimiter delimiter)
        {
            if (string.IsNullOrEmpty(line))
            {
                return null;
            }
            // Only the first record is read, so text after a line break outside quotes is ignored.
            using (TextFieldParser parser = new TextFieldParser(new StringReader(line)))
            {
                parser.TextFieldType = FieldType.Delimited;
                parser.SetDelimiters(",");
                parser.HasFieldsEnclosedInQuotes = true;
                // Without this the parser trims fields, so "a , b" gives "a " and " b" only
                // because trimming is off.
                parser.TrimWhiteSpace = false;
                string[] fields = parser.ReadFields();
                // ReadFields returns null when no record could be read, and that is passed on like
                // an empty line.
                return fields == null ? null : new List<string>(fields);
            }
        }
    }
}
