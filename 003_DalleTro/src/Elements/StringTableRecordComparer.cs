/*
 * Orders string table records for a list view by a chosen sort target and direction. Descending
 * order is produced by swapping the two records before any comparison, so every tie-breaker is
 * reversed too. By default, records compare by registration number, then by each data column in
 * turn. When a data column is the target, that column comes first, then registration number, then
 * all columns. Data columns compare ordinally, and a missing or null value sorts before any
 * present string.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;


namespace DalleTro.Elements
{
    /// <summary>
    /// 文字列テーブルレコードの比較を提供するクラス
    /// </summary>
    public class StringTableRecordComparer : IComparer<StringTableRecord>
    {
        /// <summary>
        /// Holds the target type and, for a data target, the index of the column to sort on.
        /// </summary>
        private StringTable.SortTarget mSortTarget;

        /// <summary>
        /// 一覧画面でユーザーが指定したソート順
        /// </summary>
        private SortOrder mSortOrder;


        /// <summary>
        /// StringTableRecordComparer クラスの新しいインスタンスを初期化します
        /// </summary>
        /// <param name="sortTarget">ソートする対象列の情報</param>
        public StringTableRecordComparer(StringTable.SortTarget sortTarget, SortOrder sortOrder)
        {
            mSortTarget = sortTarget;
            mSortOrder = sortOrder;
        }

        /// <summary>
        /// 2 つのオブジェクトを比較し、一方が他方より小さいか、等しいか、大きいかを示す符号付き数値を返します。
        /// </summary>
        /// <param name="x">比較する最初のオブジェクト。</param>
        /// <param name="y">比較する 2 番目のオブジェクト。</param>
        /// <returns>x が y より小さい場合は 0 未満の値、x と y が等しい場合は 0、x が y より大きい場合は 0 を超える値。</returns>
        public int Compare(StringTableRecord x, StringTableRecord y)
        {
            int returnValue;
            // Swapping x and y turns every ascending result into its descending counterpart
            // without negating any value.
            if (mSortOrder == SortOrder.Descending)
            {
                StringTableRecord tmp = x;
                x = y;
                y = tmp;
            }
            switch (mSortTarget.TargetType)
            {
                // Any target type other than Data takes this registration number path.
                case StringTable.SortTargetTypes.RegistrationNo:
                default:
                    returnValue = CompareRegistrationNo(x, y);
                    if (returnValue != 0)
                    {
                        return returnValue;
                    }
                    string[] xValue = x.Data;
                    string[] yValue = y.Data;
                    if (xValue == null)
                    {
                        xValue = new string[0];
                    }
                    if (yValue == null)
                    {
                        yValue = new string[0];
                    }
                    // Columns are compared up to the longer data array. A record with an extra
                    // non-null column therefore sorts after an otherwise equal shorter one.
                    int maxLength = Math.Max(xValue.Length, yValue.Length);
                    for (int index = 0; index < maxLength; index++)
                    {
                        returnValue = this.CompareData(index, x, y);
                        if (returnValue != 0)
                        {
                            return returnValue;
                        }
                    }
                    break;

                case StringTable.SortTargetTypes.Data:
                    // The chosen column decides first; equal values fall back to registration
                    // number, then to a full column-by-column comparison. For example, two records
                    // with "A" in the target column and registration numbers 3 and 5 compare as
                    // negative.
                    returnValue = this.CompareData(mSortTarget.DataIndex, x, y);
                    if (returnValue == 0)
                    {
                        returnValue = CompareRegistrationNo(x, y);
                    }

                    if (returnValue == 0)
                    {
                        xValue = x.Data;
                        yValue = y.Data;
                        if (xValue == null)
                        {
                            xValue = new string[0];
                        }
                        if (yValue == null)
                        {
                            yValue = new string[0];
                        }
                        maxLength = Math.Max(xValue.Length, yValue.Length);
                        // The loop stops at the first column that differs.
                        for (int index = 0; returnValue == 0 && index < maxLength; index++)
                        {
                            returnValue = this.CompareData(index, x, y);
                        }
                    }
                    break;
            }
            return returnValue;
        }

        /// <summary>
        /// 登録Noに対する比較を実行し、一方が他方より小さいか、等しいか、大きいかを示す符号付き数値を返します。
        /// <param name="x">比較する最初のオブジェクト。</param>
        /// <param name="y">比較する 2 番目のオブジェクト。</param>
        /// <returns>x が y より小さい場合は 0 未満の値、x と y が等しい場合は 0、x が y より大きい場合は 0 を超える値。</returns>
        /// </summary>
        private int CompareRegistrationNo(StringTableRecord x, StringTableRecord y)
        {
            int result;
            bool isXRegistrationNoEnable = x.IsEnabledRegistrationNo;
            bool isYRegistrationNoEnable = y.IsEnabledRegistrationNo;
            // When both numbers are enabled, the result is their difference; 3 and 5 give -2. A
            // record with an enabled number sorts after one without, and two records without one
            // compare as equal here.
            if (isXRegistrationNoEnable && isYRegistrationNoEnable)
            {
                result = x.RegistrationNo - y.RegistrationNo;
            }
            else if (isXRegistrationNoEnable)
            {
                result = 1;
            }
            else if (isYRegistrationNoEnable)
            {
                result = -1;
            }
            else
            {
                result = 0;
            }
            return result;
        }

        /// <summary>
        /// データ部に対する比較を実行し、一方が他方より小さいか、等しいか、大きいかを示す符号付き数値を返します。
        /// <param name="dataIndex">比較するデータのインデックス。</param>
        /// <param name="x">比較する最初のオブジェクト。</param>
        /// <param name="y">比較する 2 番目のオブジェクト。</param>
        /// <returns>x が y より小さい場合は 0 未満の値、x と y が等しい場合は 0、x が y より大きい場合は 0 を超える値。</returns>
        /// </summary>
        private int CompareData(int dataIndex, StringTableRecord x, StringTableRecord y)
        {
            string xStr;
            string yStr;
            int returnValue;
            string[] xdata = x.Data;
            string[] ydata = y.Data;
            // A null Data array is treated as empty, so every index reads as missing.
            if (xdata == null)
            {
                xdata = new string[0];
            }
            if (ydata == null)
            {
                ydata = new string[0];
            }

            // XのこのdataIndex番目のデータをXStrに取得する
            if (xdata.Length <= dataIndex)
            {
                // An index past the end reads as null, the same as a null entry.
                xStr = null;
            }
            else
            {
                xStr = xdata[dataIndex];
            }

            // YのこのdataIndex番目のデータをYStrに取得する
            //  配列範囲外ならば、nullを代入する
            if (ydata.Length <= dataIndex)
            {
                yStr = null;
            }
            else
            {
                yStr = ydata[dataIndex];
            }

            // バイトコード順(Ordinal)で比較する
            if (xStr == null)
            {
                // 鑑:Xは存在しない
                if (yStr == null)
                {
                    // 両方、存在していない
                    returnValue = 0;
                }
                else
                {
                    // y が大きい
                    returnValue = -1;
                }
            }
            else
            {
                // A present string sorts after a missing one. Two present strings compare by
                // ordinal code unit value, so "B" comes before "a".
                if (yStr == null)
                {
                    returnValue = 1;
                }
                else
                {
                    // 両方ともあるときは比較する
                    returnValue = string.Compare(xStr, yStr, StringComparison.Ordinal);
                }
            }
            return returnValue;
        }
    }
}
