/*
 * Maps a delimiter kind to its separator text, swapping comma for semicolon on request when the
 * current culture writes decimals with a comma.
 */
using System;

namespace DalleTro.Files {
    /// <summary>
    /// Klasse zum Umrechen von DelimiterType in einen String
    /// </summary>
    public static class DelimiterTypeConverter {
        public static string ConvertToString(DelimiterTypes delimiterType, bool useAlternativeDelimiter) {
            switch (delimiterType) {
                case DelimiterTypes.Comma:
                System.Globalization.NumberFormatInfo numberFormatInfo = System.Globalization.CultureInfo.CurrentCulture.NumberFormat;
                // Example: with a decimal comma culture and the flag set, Comma yields ";",
                // otherwise ",".
                if (useAlternativeDelimiter && numberFormatInfo.NumberDecimalSeparator == ",") {
                    return ";";
                }
                else {
                    return ",";
                }

                case DelimiterTypes.Tab: return "\t";

                case DelimiterTypes.Space: return " ";

                // Unlisted enum values share the Nothing case and yield an empty string.
                default:
                case DelimiterTypes.Nothing: return string.Empty;
            }
        }
    }
}
