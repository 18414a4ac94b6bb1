/*
 * Defines a DataGridView column whose cells are cloned from a CalendarCell template. Its
 * CellTemplate setter rejects any template that fails a type check against CalendarCell.
 */
using System;
using System.Windows.Forms;

namespace SylaRio.CustomDataGrid
{
    /// <summary>
    /// カスタム列クラス
    /// </summary>
    public class CalendarColumn : DataGridViewColumn
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalendarColumn()
            : base(new CalendarCell())
        {
        }

        /// <summary>
        /// 列を構成するセルの雛形情報を取得または設定する
        /// </summary>
        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                // カレンダーセルのインスタンスかどうかの判定を行い、カレンダーセルのインスタンスではない場合は、
                // 例外をスローする
                if (value != null && !value.GetType().IsAssignableFrom(typeof(CalendarCell)))
                {
                    // A null template skips the check and goes straight to the base setter.
                    // Otherwise the exception is thrown before the base template is replaced, so
                    // the column keeps its previous template.
                    throw new System.InvalidCastException("Must be a CalendarCell");
                }
                base.CellTemplate = value;
            }
        }
    }
}
