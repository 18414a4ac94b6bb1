/*
 * Static helpers that parse layout selections stored as text in preset table data. A stored value
 * has parts joined by '|' as in LAYOUT_FORMAT; ParseLayoutString splits it, and ParseDefaultLayout
 * reads a bracketed layout number from a part. ParseSelectedLayouts and ParseIsAllSelected read a
 * comma list or the '*' marker. GetDefaultLayoutFromDataRow chains the first two over one column
 * of a DataRow, falling back to -1, while the number parsers fall back to 0 and the list parser to
 * null.
 */
using System;
using System.Data;
using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace DalleTro
{
    public class PresetTableDataEntryHelper
    {
        public const string LAYOUT_FORMAT = "{0}|{1}";
        public const char LAYOUT_NO_SEPARATOR = '|';
        public const string DEFAULT_LAYOUT_NOTSELECTED = "-";
        public const string ALL_LAYOUTS = "*";

        public static string[] ParseLayoutString(string layoutNoString)
        {
            // Returns null for null, empty or '|'-free input; otherwise every '|' splits, so
            // "[2]|*" gives ["[2]", "*"] and two separators give three parts.
            if (layoutNoString != null && layoutNoString.Length>0 && layoutNoString.Contains(LAYOUT_NO_SEPARATOR))
            {
                string[] stLayout = layoutNoString.Split(LAYOUT_NO_SEPARATOR);
                return stLayout;
            }
            return null;
        }

        public static int ParseDefaultLayout(string defaultLayout)
        {
            int layoutNo;
            // The "-" marker means no layout is chosen and maps to 0; any other input must be
            // non-null, since Split is called on it.
            if (string.Equals(defaultLayout, DEFAULT_LAYOUT_NOTSELECTED))
            {
                layoutNo = 0;
            }
            else
            {
                string[] strSplit = defaultLayout.Split('[', ']');
                int layNumFromString;
                // Picks the first bracket-split piece that int.TryParse accepts; "Layout[12]"
                // splits into ["Layout", "12", ""] and yields "12".
                string storeTableName = strSplit.Where(i => int.TryParse(i, out layNumFromString) && !string.IsNullOrEmpty(i)).FirstOrDefault();

                // The stricter NumberStyles.None parse rejects signs and spaces, so a piece like
                // "-3" passes the filter above but ends here as 0; no number at all also gives 0.
                bool success = Int32.TryParse(storeTableName, NumberStyles.None, CultureInfo.InvariantCulture, out layoutNo);
                if (!success)
                {
                    layoutNo = 0;
                }
            }
            return layoutNo;
        }

        public static int ParseSquareBracketSplit(string storeTableName)
        {
            string[] splitStrings = storeTableName.Split('[', ']');
            int layNumFromString;
            // Same bracket search as ParseDefaultLayout without the "-" case: "Table[5]" gives 5,
            // and a name without a bracketed number gives 0.
            string layout = splitStrings.Where(i => int.TryParse(i, out layNumFromString) && !string.IsNullOrEmpty(i)).FirstOrDefault();

            int layoutItemNo;
            bool success = Int32.TryParse(layout, NumberStyles.None, CultureInfo.InvariantCulture, out layoutItemNo);
            if (!success)
            {
                layoutItemNo = 0;
            }
            return layoutItemNo;
        }

        public static bool ParseIsAllSelected(string layoutString)
        {
            // Exact ordinal match on "*"; null or any other text returns false.
            return string.Equals(layoutString, ALL_LAYOUTS);
        }

        public static List<int> ParseSelectedLayouts(string layoutNoList)
        {
            int layoutNo;
            string[] arrayString = layoutNoList.Split(',');
            List<int> layoutNos = new List<int>();
            for (int i = 0; i < arrayString.Length; i++)
            {
                // Pieces that fail are dropped: "1,x,3" gives [1, 3], and "1, 2" gives [1] because
                // NumberStyles.None rejects the leading space.
                bool success = Int32.TryParse(arrayString[i], NumberStyles.None, CultureInfo.InvariantCulture, out layoutNo);
                if (success)
                {
                    layoutNos.Add(layoutNo);
                }
            }
            // With no valid number the result is null, not an empty list.
            if (layoutNos.Count == 0)
            {
                layoutNos = null;
            }

            return layoutNos;
        }

        public static int GetDefaultLayoutFromDataRow(DataRow dataRow)
        {
            // Stays -1 when the row is null or has no matching column.
            int layoutNo = -1;
            try
            {
                if (dataRow != null)
                {
                    foreach (DataColumn dataColumn in dataRow.Table.Columns)
                    {
                        if (dataColumn.ColumnName == "{05597625-E67D-41bc-B400-D0D4400F6C0F}")
                        {
                            string pdValue = dataRow[dataColumn].ToString();
                            string[] layouts = PresetTableDataEntryHelper.ParseLayoutString(pdValue);
                            // When the value has no '|', ParseLayoutString returns null,
                            // layouts[0] throws, and the catch returns the still-unchanged -1.
                            layoutNo = PresetTableDataEntryHelper.ParseDefaultLayout(layouts[0]);
                            break;
                        }
                    }
                }
            }
            catch
            {
                return layoutNo;
            }

            return layoutNo;
        }
    }
}
