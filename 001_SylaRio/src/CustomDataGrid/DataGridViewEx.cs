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
        /// <summary>
        /// true when the runtime's own EndEdit raises CellValidating/CellValidated while it commits
        /// (Mono does; .NET validates only when the current cell changes).
        /// </summary>
        private static readonly bool EndEditValidates = Type.GetType("Mono.Runtime") != null;

        /// <summary>
        /// Depth of CellValidated events being raised; a handler that calls EndEdit from there
        /// must not start a second commit of the same cell.
        /// </summary>
        private int mValidatedDepth;

        /// <summary>
        /// true while EndEditWithValidating commits a value it has already validated, so the
        /// runtime's commit does not raise CellValidating a second time.
        /// </summary>
        private bool mAlreadyValidated;

        /// <summary>
        /// CellValidating を発生させます。
        /// </summary>
        protected override void OnCellValidating(DataGridViewCellValidatingEventArgs e)
        {
            if (this.mAlreadyValidated)
            {
                return;
            }
            base.OnCellValidating(e);
        }

        /// <summary>
        /// CellValidated を発生させます。
        /// </summary>
        protected override void OnCellValidated(DataGridViewCellEventArgs e)
        {
            this.mValidatedDepth++;
            try
            {
                base.OnCellValidated(e);
            }
            finally
            {
                this.mValidatedDepth--;
            }
        }

        /// <summary>
        /// 編集を確定して終了します。
        /// </summary>
        /// <remarks>
        /// Called from a CellValidated handler while the cell is still being edited, the runtime is
        /// already committing this cell: the edited value is stored now (as .NET does before
        /// CellValidated) instead of validating and committing again, which on Mono never ends.
        /// </remarks>
        /// <returns>編集を終了できたときは true</returns>
        public new bool EndEdit()
        {
            if (this.mValidatedDepth > 0 && this.IsCurrentCellInEditMode)
            {
                DataGridViewCell cell = this.CurrentCell;
                cell.Value = cell.ParseFormattedValue(cell.EditedFormattedValue, cell.InheritedStyle, null, null);
                return true;
            }
            return base.EndEdit();
        }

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
            if (EndEditValidates)
            {
                // Mono's EndEdit raises CellValidating (skipped: done above) and CellValidated itself.
                this.mAlreadyValidated = true;
                try
                {
                    return this.EndEdit();
                }
                finally
                {
                    this.mAlreadyValidated = false;
                }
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
