/*
 * Lets a DataGridView cell edit a date in a DateTimePicker by implementing
 * IDataGridViewEditingControl. The grid assigns itself, the row and the formatted value, and reads
 * the value back as a short date string. Each change of the picker sets the changed flag and tells
 * the grid that the current cell is dirty, so the grid will commit the edit.
 */
using System;
using System.Windows.Forms;

namespace SylaRio.CustomDataGrid
{
    /// <summary>
    /// CalendarCell の編集コントロール (日付を DateTimePicker で入力する)
    /// </summary>
    public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        #region フィールド
        /// <summary>
        /// 編集中のグリッド
        /// </summary>
        private DataGridView mDataGridView;

        /// <summary>
        /// 値が変更されたかどうか
        /// </summary>
        private bool mValueChanged;

        /// <summary>
        /// 編集中の行
        /// </summary>
        private int mRowIndex;
        #endregion

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public CalendarEditingControl()
        {
            // The short format matches the short date string returned as the formatted value.
            this.Format = DateTimePickerFormat.Short;
        }

        #region IDataGridViewEditingControl
        /// <summary>
        /// 編集中の値を書式化された値として取得または設定する
        /// </summary>
        public object EditingControlFormattedValue
        {
            // The grid receives a current-culture short date string, not a DateTime.
            get { return this.Value.ToShortDateString(); }
            set
            {
                // A DateTime is used as is, and a non-empty string is parsed with the current
                // culture, throwing if it is not a date; null, empty strings and other types leave
                // the picker's value unchanged.
                if (value is DateTime)
                {
                    this.Value = (DateTime)value;
                }
                else if (!string.IsNullOrEmpty(value as string))
                {
                    this.Value = DateTime.Parse((string)value);
                }
            }
        }

        /// <summary>
        /// 書式化された値を取得する
        /// </summary>
        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return this.EditingControlFormattedValue;
        }

        /// <summary>
        /// セルのスタイルを編集コントロールに適用する
        /// </summary>
        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            // The cell's colours go to the dropped-down calendar, while the cell's font is used
            // for the control itself.
            this.Font = dataGridViewCellStyle.Font;
            this.CalendarForeColor = dataGridViewCellStyle.ForeColor;
            this.CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        /// <summary>
        /// 編集中の行
        /// </summary>
        public int EditingControlRowIndex
        {
            get { return this.mRowIndex; }
            set { this.mRowIndex = value; }
        }

        /// <summary>
        /// 入力キーをこのコントロールで処理するかどうかを判定する
        /// </summary>
        public bool EditingControlWantsInputKey(Keys key, bool dataGridViewWantsInputKey)
        {
            // Masking with KeyCode drops Shift, Ctrl and Alt, so Shift+Left is kept by the picker
            // just like Left.
            switch (key & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    // Any other key, such as Tab or Enter, goes to the grid whenever the grid
                    // wants it.
                    return !dataGridViewWantsInputKey;
            }
        }

        /// <summary>
        /// 編集の準備をする
        /// </summary>
        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        /// <summary>
        /// 値の変更時に位置を変えるかどうか
        /// </summary>
        public bool RepositionEditingControlOnValueChange
        {
            // False keeps the editor where it is when the date changes.
            get { return false; }
        }

        /// <summary>
        /// 編集中のグリッド
        /// </summary>
        public DataGridView EditingControlDataGridView
        {
            get { return this.mDataGridView; }
            set { this.mDataGridView = value; }
        }

        /// <summary>
        /// 値が変更されたかどうか
        /// </summary>
        public bool EditingControlValueChanged
        {
            get { return this.mValueChanged; }
            set { this.mValueChanged = value; }
        }

        /// <summary>
        /// 編集パネルのカーソル
        /// </summary>
        public Cursor EditingPanelCursor
        {
            get { return base.Cursor; }
        }
        #endregion

        /// <summary>
        /// 値の変更をグリッドに通知する
        /// </summary>
        protected override void OnValueChanged(EventArgs eventargs)
        {
            // The flag is set before the grid is notified, so the grid sees the control as changed
            // when it reacts.
            this.mValueChanged = true;
            if (this.mDataGridView != null)
            {
                // Before the grid assigns itself this is null, and only the flag is set.
                this.mDataGridView.NotifyCurrentCellDirty(true);
            }
            base.OnValueChanged(eventargs);
        }
    }
}
