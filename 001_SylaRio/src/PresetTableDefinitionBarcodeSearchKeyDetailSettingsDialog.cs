/*
 * Edits one barcode search key setting in a dialog. The constructor keeps the settings object it
 * is given and copies its values into the controls. The two radio buttons and the checkbox then
 * decide which inputs are enabled. When OK is clicked, the control values are written back into
 * that held object, and the property exposes it to the caller after the dialog closes. The
 * title-bar help button and F1 both go to the same help display, and any exception is shown in an
 * error message box.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro.Elements;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// プリセットテーブル項目バーコード検索キー詳細設定画面です。
    /// </summary>
    public partial class PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog : Form
    {
        #region フィールド

        /// <summary>
        /// プリセットテーブル項目バーコード検索キー詳細情報です。
        /// </summary>
        private PresetTableDetailSettingsBarcodeSearchKey mPresetTableDetailSettingsBarcodeSearchKey;

        #endregion

        #region メソッド

        /// <summary>
        /// コンストラクタです。
        /// </summary>
        public PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog(PresetTableDetailSettingsBarcodeSearchKey presetTableDetailSettingsBarcodeSearchKey)
        {
            // Must run first, because it creates the controls and wires the CheckedChanged
            // handlers that InitializeSetView triggers.
            InitializeComponent();

            // Set before InitializeSetView, which reads every value from this field; a null
            // argument would fail at its switch.
            mPresetTableDetailSettingsBarcodeSearchKey = presetTableDetailSettingsBarcodeSearchKey;
            InitializeSetView();
        }

        /// <summary>
        /// 初期状態での表示設定箇所をおこないます。
        /// </summary>
        private void InitializeSetView()
        {
            // Any search type other than InputRangeSpecification, including unknown values, falls
            // to the default and selects exact match.
            switch (mPresetTableDetailSettingsBarcodeSearchKey.BarocdeSearchType)
            {
                case DalleTro.Files.GrantAttributeBarcodeSearchTypes.InputRangeSpecification:
                    this.radioButtonBarocdeSearchInputRangeSpecification.Checked = true;
                    break;
                case DalleTro.Files.GrantAttributeBarcodeSearchTypes.ExactMatch:
                default:
                    this.radioButtonBarocdeSearchExactMatch.Checked = true;
                    break;
            }
            // Setting Checked only raises CheckedChanged when the value changes, so the enabling
            // methods are called directly afterwards to cover the unchanged case.
            this.checkBoxIsEnableColumn.Checked = mPresetTableDetailSettingsBarcodeSearchKey.IsEnableColumn;
            SetSeparateView();
            SetStartIndexAndLengthView();
            // The NumericUpDown Value setter throws if the stored value is outside the designer
            // range: column index 1 to 99, start index 1 to 999, length -10 to 1000.
            numericUpDownColumnIndex.Value = mPresetTableDetailSettingsBarcodeSearchKey.ColumnIndex;
            // The list holds only Unspecified, so a stored separator equal to Unspecified is
            // selected, and any other value leaves nothing selected.
            comboBoxSeparateString.Items.Clear();
            comboBoxSeparateString.Items.Add(DalleTro.Files.SeparateStringTypes.Unspecified);
            comboBoxSeparateString.SelectedItem = mPresetTableDetailSettingsBarcodeSearchKey.SeparateString;
            numericUpDownStartIndex.Value = mPresetTableDetailSettingsBarcodeSearchKey.StartIndex;
            numericUpDownLength.Value = mPresetTableDetailSettingsBarcodeSearchKey.Length;
        }

        /// <summary>
        /// 区切り文字所の表示設定箇所をおこないます。
        /// </summary>
        private void SetSeparateView()
        {
            // Example: in range mode with the checkbox ticked, both the checkbox and the column
            // index are enabled; in exact-match mode both are disabled but keep their values.
            checkBoxIsEnableColumn.Enabled = radioButtonBarocdeSearchInputRangeSpecification.Checked;
            numericUpDownColumnIndex.Enabled = checkBoxIsEnableColumn.Checked && radioButtonBarocdeSearchInputRangeSpecification.Checked;
            // The separator combo box is never enabled, so the user cannot change it, and OK does
            // not write it back.
            comboBoxSeparateString.Enabled = false;
        }

        /// <summary>
        /// 開始位置、データ長所の表示設定箇所をおこないます。
        /// </summary>
        private void SetStartIndexAndLengthView()
        {
            // Start index and length are editable only in range mode.
            numericUpDownStartIndex.Enabled = radioButtonBarocdeSearchInputRangeSpecification.Checked;
            numericUpDownLength.Enabled = radioButtonBarocdeSearchInputRangeSpecification.Checked;
        }

        /// <summary>
        /// 区切り文字を使用するチェックボックスのチェック状態が変更された場合の処理をします。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void checkBoxIsEnableColumn_CheckedChanged(object sender, EventArgs e)
        {
            SetSeparateView();
        }

        /// <summary>
        /// OKボタンがクリックされた場合の処理をします。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void buttonOk_Click(object sender, EventArgs e)
        {
            // If neither radio button is checked, the stored search type is left unchanged.
            if (radioButtonBarocdeSearchExactMatch.Checked)
            {
                mPresetTableDetailSettingsBarcodeSearchKey.BarocdeSearchType = DalleTro.Files.GrantAttributeBarcodeSearchTypes.ExactMatch;
            }
            else if (radioButtonBarocdeSearchInputRangeSpecification.Checked)
            {
                mPresetTableDetailSettingsBarcodeSearchKey.BarocdeSearchType = DalleTro.Files.GrantAttributeBarcodeSearchTypes.InputRangeSpecification;
            }
            // The values of disabled controls are still saved, so in exact-match mode the earlier
            // column, start and length values are kept.
            mPresetTableDetailSettingsBarcodeSearchKey.IsEnableColumn = checkBoxIsEnableColumn.Checked;
            mPresetTableDetailSettingsBarcodeSearchKey.ColumnIndex = (int)numericUpDownColumnIndex.Value;
            mPresetTableDetailSettingsBarcodeSearchKey.StartIndex = (int)numericUpDownStartIndex.Value;
            mPresetTableDetailSettingsBarcodeSearchKey.Length = (int)numericUpDownLength.Value;
        }

        /// <summary>
        /// 区切り文字が入力ボックスに入った場合の処理をします。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void textBoxSeparateString_Enter(object sender, EventArgs e)
        {

        }

        /// <summary>
        /// 区切り文字が入力ボックスの入力チェック完了後処理をします。
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void textBoxSeparateString_Validating(object sender, CancelEventArgs e)
        {

        }

        #endregion

        #region プロパティ

        /// <summary>
        /// プリセットテーブル項目バーコード検索キー詳細情報を取得します。
        /// </summary>
        public PresetTableDetailSettingsBarcodeSearchKey PresetTableDetailSettingsBarcodeSearchKey
        {
            // Callers read this after ShowDialog returns; buttonOk carries DialogResult.OK, so its
            // Click handler runs before the dialog closes.
            get { return mPresetTableDetailSettingsBarcodeSearchKey; }
        }

        #endregion

        /// <summary>
        /// ヘルプボタンが押された場合の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="e">イベント</param>
        private void PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the form's default help-button handling, so only ShowHelp runs.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception exception)
            {
                MessageBox.Show(exception.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// F1キー押下時の処理
        /// </summary>
        /// <param name="sender">イベント送信元</param>
        /// <param name="hlpevent">イベント</param>
        private void PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled stops it from being passed on to the parent control.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception e)
            {
                MessageBox.Show(e.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプを表示する。
        /// </summary>
        private static void ShowHelp()
        {
            // The dialog's type name is passed as a fixed help key.
            DalleTro.Help.HelpInfo.ShowHelp("PresetTableDefinitionBarcodeSearchKeyDetailSettingsDialog");
        }

        /// <summary>
        /// 完全一致ラジオボタンの設定変更を行います。
        /// </summary>
        private void radioButtonBarocdeSearchExactMatch_CheckedChanged(object sender, EventArgs e)
        {
            // Switching the selection raises CheckedChanged on both radio buttons, and each
            // handler recomputes the enabling from the current state, so the result is the same
            // either way.
            SetSeparateView();
            SetStartIndexAndLengthView();
        }

        /// <summary>
        /// 入力範囲指定ラジオボタンの設定変更を行います。
        /// </summary>
        private void radioButtonBarocdeSearchInputRangeSpecification_CheckedChanged(object sender, EventArgs e)
        {
            SetSeparateView();
            SetStartIndexAndLengthView();
        }

        /// <summary>
        /// 区切り文字のコンボボックスを変更を行います。
        /// </summary>
        private void comboBoxSeparateString_SelectionChangeCommitted(object sender, EventArgs e)
        {
        }
    }
}
