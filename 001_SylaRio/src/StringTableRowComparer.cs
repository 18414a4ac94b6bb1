using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DalleTro.Elements;

namespace SylaRio
{
    /// <summary>
    /// Class to provide rules for sorting rows in the string table
    /// </summary>
    public class StringTableRowComparer : IComparer<StringTableRecord>
    {
        /// <summary>
        /// Private variable
        /// </summary>
        private SortOrder mSortType;
        /// <summary>
        /// Private variable
        /// </summary>
        private int mSortColumnIndex;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="sortType">Sort order</param>
        /// <param name="sortColumnIndex">0 = rgNo column, otherwise string column index + 1</param>
        public StringTableRowComparer(SortOrder sortType, int sortColumnIndex)
        {
            mSortType = sortType;
            mSortColumnIndex = sortColumnIndex;
        }

        /// <summary>
        /// Compare two rows
        /// </summary>
        /// <param name="x">First row</param>
        /// <param name="y">Second row</param>
        /// <returns>Signed 32 bit integer, similar to string.Compare()</returns>
        public int Compare(StringTableRecord x, StringTableRecord y)
        {
            int returnVal = 0;

            // Descending order swaps the operands, so the comparison rules below reverse without
            // being duplicated. Any other SortOrder value, including None, sorts ascending.
            if (mSortType == SortOrder.Descending)
            {
                StringTableRecord temp = x;
                x = y;
                y = temp;
            }

            // Column 0 compares registration numbers by their difference. For example, 5 - 12 =
            // -7, so row 5 comes before row 12.
            if (mSortColumnIndex == 0)
            {
                // Sort on first column - rgNo
                returnVal = x.RegistrationNo - y.RegistrationNo;
            }
            else
            {
                // A row with too few Data entries compares as an empty string. Such rows sort
                // ahead of rows that have text in that column when ascending.
                string xVal = string.Empty;
                string yVal = string.Empty;

                // The column index is offset by one because column 0 is the registration number.
                // For example, index 3 reads Data[2].
                if (x.Data.Length > mSortColumnIndex - 1)
                {
                    xVal = x.Data[mSortColumnIndex - 1];
                }

                if (y.Data.Length > mSortColumnIndex - 1)
                {
                    yVal = y.Data[mSortColumnIndex - 1];
                }

                // An ordinal comparison uses character codes, so it is case-sensitive. For
                // example, "Z" sorts before "a".
                returnVal = string.Compare(xVal, yVal, StringComparison.Ordinal);
            }

            return returnVal;
        }

    }
}
