/*
 * Pairs a grid column with a sort order. Clone copies the object memberwise, so the copy refers to
 * the same DataGridViewColumn instance, while the enum Order is copied by value.
 */
using System;
using System.Windows.Forms;

namespace DalleTro.Undo
{
    /// <summary>DataGridViewのソート状態を表します。</summary>
    public class DataGridViewSortState : ICloneable
    {
        /// <summary>ソート列</summary>
        public DataGridViewColumn Column;
        /// <summary>ソート順</summary>
        public SortOrder Order;

        #region ICloneable メンバ
        /// <summary>DataGridViewのソート状態の明示的に複製。</summary>
        /// <returns>DataGridViewのソート状態の明示的に複製。</returns>
        /// <devdoc>
        /// 浅いコピーで複製します。
        /// </devdoc>
        public object Clone()
        {
            DataGridViewSortState clone = (DataGridViewSortState)MemberwiseClone();
            return clone;
        }
        #endregion
    }
}
