using System.Windows.Forms;

namespace GridTextCombo
{
    /// <summary>
    /// Column of DataGridViewTextComboImageCell cells: text, a list of standard values or an
    /// image, by the type of each cell's value.
    /// </summary>
    public class DataGridViewTextComboImageColumn : DataGridViewColumn
    {
        public DataGridViewTextComboImageColumn()
            : base(new DataGridViewTextComboImageCell())
        {
        }
    }
}
