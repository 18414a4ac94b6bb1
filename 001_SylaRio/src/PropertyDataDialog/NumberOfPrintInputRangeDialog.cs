/*
 * Edits the input range of a print-quantity layout item through a checkbox that turns range
 * checking on or off and two numeric boxes for the lower and upper bound. The item comes from
 * CurrentObject, either directly or through a project layout's GetLayout(), and the same lookup is
 * repeated in each method that touches the model. LoadProperty copies model values into the
 * controls while mDataLoading is set, so the ValueChanged and Validating handlers ignore those
 * programmatic changes. User edits pass through ValidateNumericUpDown, which writes the model and
 * calls OnPropertyValueChanged only when a value really changes.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using DalleTro;

namespace SylaRio.PropertyDataDialog
{
    public partial class NumberOfPrintInputRangeDialog : DetailForm
    {
        #region フィールド

        /// <summary>
        /// データのロード中であるか
        /// </summary>
        private bool mDataLoading;

        /// <summary>
        /// 数値アップダウンコントロール用のメッセージ
        /// </summary>
        private NumericUpDownMessage mNumericUpDownMessage;

        #endregion // フィールド

        #region コンストラクタ

        /// <summary>
        /// 印刷部数入力範囲ダイアログ
        /// </summary>
        /// <param name="quantity">印刷部数</param>
        /// <param name="notify">プロパティ値の変更を通知する機能</param>
        public NumberOfPrintInputRangeDialog(
            DalleTro.Elements.LayoutItemPrintQuantity quantity,
            INotifyPropertyValueChanged notify
        )
            : base(quantity, notify)
        {
            // InitializeComponent must come first, because LoadProperty below writes to the
            // controls it creates.
            InitializeComponent();

            mDataLoading = false;

            mNumericUpDownMessage = new NumericUpDownMessage();

            // The designer size becomes the smallest size the user can resize the dialog to.
            this.MinimumSize = Size;

            // Fills the controls from the model with mDataLoading set, so no change notification
            // is raised.
            LoadProperty();
        }

        #endregion // コンストラクタ

        #region イベント

        /// <summary>
        /// フォームのHelpButtonClickedイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void NumberOfPrintInputRangeDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling keeps WinForms from switching to its question-mark cursor mode, so
                // the click opens help at once.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームのHelpRequestedイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="hlpevent">イベントオブジェクト</param>
        private void NumberOfPrintInputRangeDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled stops it from going on to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        /// <summary>
        /// 数値アップダウンのEnterイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown numericUpDown = sender as NumericUpDown;
                if (numericUpDown != null)
                {
                    // Selecting all the text on entry lets typed digits replace the current value.
                    numericUpDown.Select(0, numericUpDown.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値アップダウンのKeyDownイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベント引数</param>
        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys key = e.KeyData;
                // Escape throws away what was typed: both boxes are reloaded from the model, and
                // focus is put back on the box.
                if (key == Keys.Escape)
                {
                    LoadProperty();
                    ((NumericUpDown)sender).Select();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値アップダウンのValueChangedイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Skips changes made by LoadProperty, which would otherwise write back the same values
            // and raise notifications.
            if (mDataLoading)
            {
                return;
            }

            NumericUpDown numericUpDown = sender as NumericUpDown;
            if (numericUpDown == null)
            {
                return;
            }

            // A hidden box is not written to the model.
            if (!numericUpDown.Visible)
            {
                return;
            }

            // Stays 0 only if the model lookup fails before ValidateNumericUpDown assigns a real
            // previous value.
            decimal oldValue = 0;
            try
            {
                // メッセージ表示停止
                MessageUtility.Enabled = false;

                // oldValue is an out parameter set before the model setter runs, so if the setter
                // rejects the value it still holds the old model value, e.g. 3 when 7 is rejected
                // for MinValue 3.
                ValidateNumericUpDown(numericUpDown, out oldValue);
            }
            catch (Exception ex)
            {
                // Errors raised while typing go to mNumericUpDownMessage along with the box and
                // its previous value, not to a modal box shown here.
                mNumericUpDownMessage.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Warning, numericUpDown, oldValue);
            }
            finally
            {
                // メッセージ表示再開
                MessageUtility.Enabled = true;
            }
        }

        /// <summary>
        /// 数値アップダウンのValidatingイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void NumericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // Same guard as in ValueChanged: programmatic loads are not validated.
            if (mDataLoading)
            {
                return;
            }

            if (!(sender is NumericUpDown))
            {
                return;
            }

            NumericUpDown numericUpDown = (NumericUpDown)sender;

            if (!numericUpDown.Visible)
            {
                return;
            }

            decimal oldValue = 0;
            try
            {
                // Writes the current value again, so a value rejected while typing is rejected
                // again when focus leaves.
                ValidateNumericUpDown(numericUpDown, out oldValue);
            }
            catch (Exception ex)
            {
                // Cancelling validation keeps focus in the box. OK leaves the entry for the user
                // to correct. Cancel restores oldValue, which raises ValueChanged and writes that
                // value back to the model.
                e.Cancel = true;
                DialogResult result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    numericUpDown.Value = oldValue;
                }
                numericUpDown.Select();
            }
        }

        #region ■数値アップダウン■

        /// <summary>
        /// 数値アップダウンの入力チェック
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="oldValue">変更前の数値アップダウンの値</param>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue)
        {
            // Zero is the result when no quantity is found or when the sender is neither of the
            // two boxes.
            oldValue = 0;

            // CurrentObject may be the quantity itself or a project layout whose layout holds it.
            DalleTro.Elements.LayoutItemPrintQuantity quantity = CurrentObject as DalleTro.Elements.LayoutItemPrintQuantity;

            DalleTro.Projects.ProjectLayout projectLayout = CurrentObject as DalleTro.Projects.ProjectLayout;
            if ((quantity == null) && (projectLayout != null))
            {
                quantity = projectLayout.GetLayout().ItemPrintQuantity;
            }

            if (quantity == null)
            {
                return;
            }

            decimal value = sender.Value;

            // The sender is matched by reference to decide which bound to write.
            if (sender == numericUpDownMinimumValue)
            {
                oldValue = quantity.MinValue;
                quantity.MinValue = value;
            }
            else if (sender == numericUpDownMaximumValue)
            {
                oldValue = quantity.MaxValue;
                quantity.MaxValue = value;
            }

            // Notifies only on a real change: writing 5 over 5 raises nothing.
            if (oldValue != value)
            {
                // プロパティ値が変わったことを通知
                OnPropertyValueChanged();
            }
        }

        #endregion // ■数値アップダウン■

        /// <summary>
        /// [閉じる]ボタンのClickイベントハンドラ
        /// </summary>
        /// <param name="sender">イベントの発生元</param>
        /// <param name="e">イベントオブジェクト</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion // イベント

        #region プロパティ

        /// <summary>
        /// プロパティ情報を画面に反映する
        /// </summary>
        public override void LoadProperty()
        {
            // The flag is set before any control is written, and the finally block clears it even
            // if a model getter throws.
            mDataLoading = true;
            try
            {

                DalleTro.Elements.LayoutItemPrintQuantity quantity = CurrentObject as DalleTro.Elements.LayoutItemPrintQuantity;

                DalleTro.Projects.ProjectLayout projectLayout = CurrentObject as DalleTro.Projects.ProjectLayout;
                if ((quantity == null) && (projectLayout != null))
                {
                    quantity = projectLayout.GetLayout().ItemPrintQuantity;
                }

                if (quantity != null)
                {
                    // Setting Checked raises CheckedChanged only if the box differs from the
                    // model. The handler then writes the same value, sees no change, and reloads
                    // once; that nested reload sets Checked to an equal value and raises no
                    // further event.
                    checkBoxInputRange.Checked = quantity.IsCheckRangeValue;

                    #region 数値アップダウン
                    // 最小値
                    numericUpDownMinimumValue.Enabled = quantity.IsEnabledMinValue;
                    decimal minimumValue = quantity.MinValueForGui;
                    // The limits are widened to take in the value being shown, so assigning Value
                    // cannot fall outside them. For example, with CheckRangeMinValueMin 1,
                    // MaxValueForGui 50 and a minimum of 10, the box allows 1 to 50; a stored
                    // minimum of 0 would lower the limit to 0.
                    numericUpDownMinimumValue.Minimum = Math.Min(quantity.CheckRangeMinValueMin, minimumValue);
                    // The lower-bound box is capped at the current upper bound, so the minimum
                    // cannot be moved above the maximum.
                    numericUpDownMinimumValue.Maximum = Math.Max(quantity.MaxValueForGui, minimumValue);
                    numericUpDownMinimumValue.Value = minimumValue;

                    // 最大値
                    numericUpDownMaximumValue.Enabled = quantity.IsEnabledMaxValue;
                    decimal maximumValue = quantity.MaxValueForGui;
                    // The upper-bound box's floor follows the current minimum, the mirror of the
                    // limit set above.
                    numericUpDownMaximumValue.Minimum = Math.Min(quantity.MinValueForGui, maximumValue);
                    numericUpDownMaximumValue.Maximum = Math.Max(quantity.CheckRangeMaxValueMax, maximumValue);
                    numericUpDownMaximumValue.Value = maximumValue;
                    #endregion // 数値アップダウン
                }
                else
                {
                    // With no quantity, both boxes are disabled and the checkbox is left as it is.
                    numericUpDownMinimumValue.Enabled = false;
                    numericUpDownMaximumValue.Enabled = false;
                }
            }
            finally
            {
                mDataLoading = false;
            }
        }

        #endregion // プロパティ

        #region ヘルプ

        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void ShowHelp()
        {
            // ヘルプ表示
            DalleTro.Help.HelpInfo.ShowHelp("NumberOfPrintInputRangeDialog");
        }

        #endregion // ヘルプ

        /// <summary>
        /// Writes the checkbox state to the model and notifies only on a real change, then reloads
        /// every control so its enabled state and limits are read again from the model.
        /// </summary>
        private void checkBoxInputRange_CheckedChanged(object sender, EventArgs e)
        {
            DalleTro.Elements.LayoutItemPrintQuantity quantity = CurrentObject as DalleTro.Elements.LayoutItemPrintQuantity;

            DalleTro.Projects.ProjectLayout projectLayout = CurrentObject as DalleTro.Projects.ProjectLayout;
            if ((quantity == null) && (projectLayout != null))
            {
                quantity = projectLayout.GetLayout().ItemPrintQuantity;
            }

            if (quantity != null)
            {
                // Computed before the assignment, because afterwards the two values would always
                // be equal.
                bool changed = (quantity.IsCheckRangeValue != checkBoxInputRange.Checked);
                quantity.IsCheckRangeValue = checkBoxInputRange.Checked;
                if (changed)
                {
                    // プロパティ値が変わったことを通知
                    OnPropertyValueChanged();
                }
                // Runs even when nothing changed, so the boxes are always brought back in line
                // with the model.
                LoadProperty();
            }
        }
    }
}
