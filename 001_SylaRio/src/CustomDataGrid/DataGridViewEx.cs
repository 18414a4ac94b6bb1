using System;
using System.Collections.Generic;
using System.Reflection;
using System.Windows.Forms;

namespace SylaRio
{
    /// <summary>
    /// 編集の確定時に入力値の検証を行うデータグリッドビュー
    /// </summary>
    public class DataGridViewEx : DataGridView
    {
        #region EndEditWithValidating - 入力値を検証してから編集を終了します。
        /// <summary>
        /// 編集中のセルの値を CellValidating で検証し、正しければ編集を確定して終了します。
        /// </summary>
        /// <returns>編集を終了できたときは true、検証で取り消されたか確定できなかったときは false</returns>
        public bool EndEditWithValidating()
        {
            DataGridViewCell cell = this.CurrentCell;
            if (cell == null || !this.IsCurrentCellInEditMode)
            {
                return this.EndEdit();
            }

            int columnIndex = cell.ColumnIndex;
            int rowIndex = cell.RowIndex;
            DataGridViewCellValidatingEventArgs validating = CreateValidatingEventArgs(columnIndex, rowIndex, cell.EditedFormattedValue);
            this.OnCellValidating(validating);
            if (validating.Cancel)
            {
                return false;
            }
            if (!this.EndEdit())
            {
                return false;
            }
            this.OnCellValidated(new DataGridViewCellEventArgs(columnIndex, rowIndex));
            return true;
        }

        /// <summary>
        /// CellValidating のイベント引数を作成します (コンストラクタは公開されていません)。
        /// </summary>
        private static DataGridViewCellValidatingEventArgs CreateValidatingEventArgs(int columnIndex, int rowIndex, object formattedValue)
        {
            return (DataGridViewCellValidatingEventArgs)Activator.CreateInstance(
                typeof(DataGridViewCellValidatingEventArgs),
                BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic,
                null,
                new object[] { columnIndex, rowIndex, formattedValue },
                null);
        }
        #endregion

        #region GetSortCollection - セルを行・列の順に並べます。
        /// <summary>
        /// セルの集まりを行、列の順に並べたリストを取得します。
        /// </summary>
        /// <param name="cells">セルの集まり</param>
        /// <param name="ascending">昇順なら true、降順なら false</param>
        /// <returns>並べ替えたセルのリスト</returns>
        public List<DataGridViewCell> GetSortCollection(DataGridViewSelectedCellCollection cells, bool ascending)
        {
            List<DataGridViewCell> list = new List<DataGridViewCell>();
            foreach (DataGridViewCell cell in cells)
            {
                list.Add(cell);
            }
            list.Sort(delegate(DataGridViewCell x, DataGridViewCell y)
            {
                int result = x.RowIndex.CompareTo(y.RowIndex);
                if (result == 0)
                {
                    result = x.ColumnIndex.CompareTo(y.ColumnIndex);
                }
                return ascending ? result : -result;
            });
            return list;
        }
        #endregion
    }
}
