using System.Windows.Forms;

namespace LorveVelEmu.GridTextEx
{
    /// <summary>
    /// Column of DataGridViewTextExCell cells. In Multiline mode the column wraps its text.
    /// </summary>
    public class DataGridViewTextExColumn : DataGridViewColumn
    {
        public DataGridViewTextExColumn()
            : this(ExtraEditingMode.All)
        {
        }

        public DataGridViewTextExColumn(ExtraEditingMode mode)
            : base(new DataGridViewTextExCell(mode))
        {
            if (mode == ExtraEditingMode.Multiline)
            {
                DefaultCellStyle.WrapMode = DataGridViewTriState.True;
            }
        }
    }
}
