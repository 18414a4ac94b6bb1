/*
 * Carries the number of the table to create. No range check is done here; any int passed in is
 * stored.
 */
using System;

namespace SylaRio.Events
{
    /// <summary>
    /// テーブル作成要求イベント引数
    /// </summary>
    public class CreateTableEventArgs : EventArgs
    {
        private int mTableNo;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CreateTableEventArgs(int tableNo)
        {
            mTableNo = tableNo;
        }

        /// <summary>
        /// 作成するテーブル番号
        /// </summary>
        public int TableNo
        {
            get { return mTableNo; }
        }
    }
}
