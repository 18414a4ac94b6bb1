/*
 * Edits one join entry of a layout field in a modal dialog: whether it is enabled, its name, and
 * where its data comes from, as one of the Input, Text, BinaryData, ExChar or FieldCopy join
 * types, with start, length and filling for copies. The constructor fills the choice lists from
 * the type converters of the field's per-join properties, and the caller then assigns Data, which
 * fills the controls. Each change handler writes one changed value into the join data, adjusts
 * dependent values such as filling, and calls LoadData, which recomputes every control's enabled
 * state, lists, ranges and values from that data. OK runs per-control checks in screen order and
 * closes only when all pass.
 */
using DalleTro.Finder;
using System;
using System.ComponentModel;
using System.Data;
using System.Globalization;
using System.Windows.Forms;

namespace DalleTro.Elements
{
    /// <summary>
    /// 読取データとバーコードデータの結合項目設定画面クラス。
    /// </summary>
    public partial class JoinDialog : Form
    {
        #region フィールド

        /// <summary>
        /// 結合情報項番
        /// </summary>
        protected int mIndex;

        /// <summary>
        /// 結合情報設定項目
        /// </summary>
        protected LayoutItemField mInstance;

        /// <summary>
        /// 結合情報データ
        /// </summary>
        protected DalleTro.Files.LayoutFileItemJoin mData;

        #endregion

        #region コンストラクタ

        /// <summary>
        /// インスタンスを初期化します。
        /// </summary>
        /// <param name="index">結合情報項番</param>
        /// <param name="instance">結合情報設定項目</param>
        public JoinDialog(int index, LayoutItemField instance)  // 設計画面用
        {
            // InitializeComponent must run first, because the lines below read the Text it sets
            // from resources and fill the combo boxes it creates.
            InitializeComponent();

            mIndex = index;
            mInstance = instance;
            // mData stays null until the Data setter runs. CreateComboBoxFilling below copes with
            // that, but LoadData and every event handler read mData, so Data must be assigned
            // before the dialog is shown.
            mData = null;

            // The title from resources is used as a composite format string and receives the index
            // one-based: index 0 fills a {0} placeholder with 1.
            Text = string.Format(CultureInfo.InvariantCulture, Text, index + 1);
            // Fills all three lists from this join's property converters; only the filling list is
            // rebuilt later, by LoadData.
            CreateComboBox(index);
        }

        #endregion

        #region プロパティ

        /// <summary>
        /// 結合情報データ
        /// </summary>
        public DalleTro.Files.LayoutFileItemJoin Data
        {
            get
            {
                return mData;
            }
            set
            {
                mData = value;
                // Assigning Data immediately pushes every stored value into the controls, so the
                // dialog shows the new data before it is displayed.
                LoadData();
            }
        }

        #endregion

        #region イベント

        /// <summary>
        /// TextBoxにフォーカスが来た場合に全選択するためのイベント
        /// </summary>
        /// <param name="sender">TextBox</param>
        /// <param name="e"></param>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                // Shared by both text boxes; selecting all text on entry lets typing replace the
                // old value.
                TextBox textBox = sender as TextBox;
                if (textBox != null)
                {
                    textBox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// NumericUpDownにフォーカスが来た場合に全選択するためのイベント
        /// </summary>
        /// <param name="sender">NumericUpDown</param>
        /// <param name="e"></param>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown numericUpDown = sender as NumericUpDown;
                if (numericUpDown != null)
                {
                    // Selects the whole edit text, from position 0 to its length, so typing
                    // replaces the number.
                    numericUpDown.Select(0, numericUpDown.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 有効チェックボックスを変更したときのイベント
        /// </summary>
        /// <param name="sender">チェックボックス</param>
        /// <param name="e"></param>
        private void checkBoxEnabled_Click(object sender, EventArgs e)
        {
            try
            {
                // Click fires after the box has toggled, so Checked already holds the new state.
                bool enabled = checkBoxEnabled.Checked;
                // An unchanged state skips the write and LoadData.
                if (mData.Enabled != enabled)
                {
                    mData.Enabled = enabled;
                    if (enabled)
                    {
                        if (mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy ||
                            mData.JoinType == DalleTro.Files.JoinTypes.FieldCopyUserDefinition)
                        {
                            // When a copy join is switched on for an item that does not allow
                            // space filling, a stored space filling is replaced by right alignment
                            // with zeros; other fillings are kept. Example: AlignLeftWithSpace
                            // becomes AlignRightWithZero.
                            if (!mInstance.IsEnabledJoinSpaceFilling)
                            {
                                switch (mData.Filling)
                                {
                                case DalleTro.PrinterInfos.FillingTypes.AlignLeftWithSpace:
                                case DalleTro.PrinterInfos.FillingTypes.AlignRightWithSpace:
                                    // ゼロで詰める
                                    mData.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                                    break;
                                }
                            }
                        }
                    }
                    // LoadData also rebuilds the filling list, which now omits both space fillings
                    // because neither is the stored one any more.
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// テキストボックスを変更したときのイベント
        /// </summary>
        /// <param name="sender">テキストボックス</param>
        /// <param name="e"></param>
        private void textBoxName_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The name is stored as typed; its rules are checked only on OK, by ValidateName.
                if (mData.Name != textBoxName.Text)
                {
                    mData.Name = textBoxName.Text;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // Cancel keeps focus in the text box when storing the name throws.
                e.Cancel = true;
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 読み取りデータ加工ラジオボタンを変更したときのイベント
        /// </summary>
        /// <param name="sender">ラジオボタン</param>
        /// <param name="e"></param>
        private void radioButtonJoinType_Click(object sender, EventArgs e)
        {
            try
            {
                DalleTro.Files.JoinTypes joinType;
                // Buttons are read in a fixed order; when none is checked the current type is
                // kept, so the comparison below sees no change and nothing is written.
                if (radioButtonInput.Checked) joinType = DalleTro.Files.JoinTypes.Input;
                else if (radioButtonText.Checked) joinType = DalleTro.Files.JoinTypes.Text;
                else if (radioButtonBinary.Checked) joinType = DalleTro.Files.JoinTypes.BinaryData;
                else if (radioButtonExChar.Checked) joinType = DalleTro.Files.JoinTypes.ExChar;
                else if (radioButtonCopy.Checked) joinType = DalleTro.Files.JoinTypes.FieldCopy;
                else joinType = mData.JoinType;

                if (mData.JoinType != joinType)
                {
                    mData.JoinType = joinType;
                    if (mData.Enabled)
                    {
                        // Only FieldCopy triggers the zero-filling replacement here, and only for
                        // an enabled join on an item without space filling;
                        // FieldCopyUserDefinition cannot be chosen with these buttons.
                        if (joinType == DalleTro.Files.JoinTypes.FieldCopy && !(mInstance.IsEnabledJoinSpaceFilling))
                        {
                            switch (mData.Filling)
                            {
                            case DalleTro.PrinterInfos.FillingTypes.AlignLeftWithSpace:
                            case DalleTro.PrinterInfos.FillingTypes.AlignRightWithSpace:
                                // ゼロで詰める
                                mData.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                                break;
                            }
                        }
                    }
                    // The refresh enables the controls belonging to the new type, such as the text
                    // box, the ExChar list or the copy settings, and disables the rest.
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// テキストを変更したときのイベント
        /// </summary>
        /// <param name="sender">テキストボックス</param>
        /// <param name="e"></param>
        private void textBoxText_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The text box holds hex digits for BinaryData and plain text for every other
                // type.
                switch (mData.JoinType)
                {
                case DalleTro.Files.JoinTypes.BinaryData:
                    {
                        // Stored bytes are rendered as two uppercase hex digits each, the same
                        // form LoadInputText writes, so an unedited box compares equal and is not
                        // parsed again. Example: bytes 0x0A and 0xFF give "0AFF".
                        var hexText = new System.Text.StringBuilder();
                        foreach (byte dataByte in mData.BinaryData)
                        {
                            hexText.Append(dataByte.ToString("X2", CultureInfo.InvariantCulture));  // 16進数
                        }
                        if (hexText.ToString() != textBoxText.Text)
                        {
                            string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "BinaryData";
                            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                            // CheckInputBinaryDataString turns the hex text into bytes and throws
                            // on text it rejects; the catch then cancels validation. Text such as
                            // "0aff" differs from "0AFF", so it is parsed and then shown again in
                            // uppercase.
                            mData.BinaryData = PropertyInputCheck.CheckInputBinaryDataString(textBoxText.Text, mInstance, property);
                            LoadData();
                        }
                    }
                    break;
                default:
                    // For all other types the text is stored as typed; its rules are checked only
                    // on OK by ValidateText.
                    if (mData.Text != textBoxText.Text)
                    {
                        mData.Text = textBoxText.Text;
                        LoadData();
                    }
                    break;
                }
            }
            catch (Exception ex)
            {
                // Setting Cancel keeps focus in the text box until the value is corrected.
                e.Cancel = true;
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 任意データコンボボックスを変更したときのイベント
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e"></param>
        private void comboBoxExChar_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                int exCharNo;
                DalleTro.Projects.ProjectExChar exChar = (DalleTro.Projects.ProjectExChar)comboBoxExChar.SelectedItem;
                // An empty selection is stored as number 0.
                if (exChar == null) exCharNo = 0;
                else exCharNo = exChar.No;
                // An unchanged number skips the write and the refresh.
                if (mData.ExCharNo != exCharNo)
                {
                    mData.ExCharNo = exCharNo;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// データ項目コンボボックスを変更したときのイベント
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e"></param>
        private void comboBoxFieldName_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                string displayName = (string)comboBoxFieldName.SelectedItem;
                // The combo box lists display names while the data keeps the file form of the
                // name. The lookup just below still uses the display name.
                string fileName = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(displayName, mInstance.LayoutFinder);
                if (mData.FieldName != fileName)
                {
                    mData.FieldName = fileName;
                    // An emptied field name only updates the name and the ranges; start, length
                    // and filling keep their values.
                    if (!string.IsNullOrEmpty(mData.FieldName))
                    {
                        LayoutItemField field = mInstance.LayoutFinder?.GetLayoutItem(displayName) as LayoutItemField;
                        int length;
                        if (field != null)
                        {
                            // The default copy length is the referenced field's
                            // ReferenceFieldLength, capped at this join's maximum and raised to at
                            // least 1. Example: 12 with a maximum of 8 gives 8; 0 gives 1.
                            length = field.ReferenceFieldLength;
                            length = Math.Min(length, mInstance.GetJoinFieldCopyLengthMax(mIndex));
                            if (length <= 0) length = 1;
                        }
                        else length = 1;
                        // A newly chosen field always starts the copy at position 1.
                        mData.FieldCopyStart = 1;
                        mData.FieldCopyLength = length;

                        // Date-time parts and sequences are padded with zeros on the right, binary
                        // data gets no filling, and other field types keep the current filling.
                        if (field is LayoutItemDateTimePart)  // 項目の型情報で変えちゃう
                        {
                            mData.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                        }
                        else if (field is LayoutItemSequence)  // 項目の型情報で変えちゃう
                        {
                            mData.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                        }
                        else if (field is LayoutItemBinaryData)
                        {
                            mData.Filling = DalleTro.PrinterInfos.FillingTypes.NotFill;
                        }
                    }
                    // Ranges are recomputed for the new field, so the up-downs accept the reset
                    // start and length.
                    SetupUpDownMaximum(mIndex);
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 開始位置を変更したときのイベント
        /// </summary>
        /// <param name="sender">NumericUpDown</param>
        /// <param name="e"></param>
        private void numericUpDownStart_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // The decimal value is cast to int; the range set by SetupUpDownMaximum bounds it.
                int start = (int)numericUpDownStart.Value;
                if (mData.FieldCopyStart != start)
                {
                    mData.FieldCopyStart = start;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // Cancel keeps focus in the up-down when storing the value throws.
                e.Cancel = true;
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 長さを変更したときのイベント
        /// </summary>
        /// <param name="sender">NumericUpDown</param>
        /// <param name="e"></param>
        private void numericUpDownLength_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                // Like the start, the length is only stored here; its rules are checked on OK by
                // ValidateCopyLength.
                int length = (int)numericUpDownLength.Value;
                if (mData.FieldCopyLength != length)
                {
                    mData.FieldCopyLength = length;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                e.Cancel = true;
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 詰めを変更したときのイベント
        /// </summary>
        /// <param name="sender">コンボボックス</param>
        /// <param name="e"></param>
        private void comboBoxFilling_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                // The list holds only values offered by the filling converter and kept by
                // CreateComboBoxFilling.
                DalleTro.PrinterInfos.FillingTypes filling = (DalleTro.PrinterInfos.FillingTypes)comboBoxFilling.SelectedItem;
                if (mData.Filling != filling)
                {
                    mData.Filling = filling;
                    // LoadData rebuilds the list and selects the stored filling again.
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// OKボタンを押したときのイベント
        /// </summary>
        /// <param name="sender">ボタン</param>
        /// <param name="e"></param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            // Checks run in screen order and only for controls that are currently enabled. The
            // first failure focuses its control and returns without setting DialogResult, so the
            // dialog stays open.
            try
            {
                // 有効
                if (!ValidateEnabled())
                {
                    checkBoxEnabled.Select();
                    return;
                }
                // 項目名
                if (textBoxName.Enabled)
                {
                    // The name is checked only when its box is enabled, which LoadName allows only
                    // for wizard barcode items with an enabled join.
                    if (!ValidateName())
                    {
                        textBoxName.SelectAll();
                        textBoxName.Select();
                        return;
                    }
                }
                // データ読取種別
                if (checkBoxEnabled.Checked)
                {
                    // The join-type check depends on the value of the Enabled check box, not on
                    // whether any single radio button is enabled.
                    if (!ValidateJoinType())
                    {
                        return;
                    }
                }
                // テキスト
                if (textBoxText.Enabled)
                {
                    // The text is checked only while the text box is enabled, which LoadInputText
                    // allows for Input, Text and BinaryData.
                    if (!ValidateText())
                    {
                        textBoxText.SelectAll();
                        textBoxText.Select();
                        return;
                    }
                }
                // 任意データ
                if (comboBoxExChar.Enabled)
                {
                    if (!ValidateExChar())
                    {
                        comboBoxExChar.Select();
                        return;
                    }
                }
                // データ項目
                if (comboBoxFieldName.Enabled)
                {
                    if (!ValidateFieldName())
                    {
                        comboBoxFieldName.Select();
                        return;
                    }
                }
                // 開始位置
                if (numericUpDownStart.Enabled)
                {
                    if (!ValidateCopyStart())
                    {
                        // The number is highlighted before focusing so it can be retyped at once.
                        numericUpDownStart.Select(0, numericUpDownStart.Text.Length);
                        numericUpDownStart.Select();
                        return;
                    }
                }
                // 長さ
                if (numericUpDownLength.Enabled)
                {
                    if (!ValidateCopyLength())
                    {
                        numericUpDownLength.Select(0, numericUpDownLength.Text.Length);
                        numericUpDownLength.Select();
                        return;
                    }
                }
                // 詰め
                if (comboBoxFilling.Enabled)
                {
                    if (!ValidateFilling())
                    {
                        comboBoxFilling.Select();
                        return;
                    }
                }

                // Setting DialogResult closes the modal dialog with OK. The OK button carries no
                // DialogResult of its own, so in the shown code this line is the only way to close
                // with OK. The Cancel button closes with Cancel and skips every check.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームのヘルプアイコンをクリックしたときのイベント
        /// </summary>
        /// <param name="sender">フォーム</param>
        /// <param name="e"></param>
        private void JoinDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling suppresses the caption help button's default help-mode cursor and
                // shows this dialog's help instead.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// フォームのF1キーが押されたときのイベント
        /// </summary>
        /// <param name="sender">フォーム</param>
        /// <param name="hlpevent"></param>
        private void JoinDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Handled keeps the F1 request from passing on to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Error);
            }
        }

        #endregion

        #region メソッド

        /// <summary>
        /// コンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBox(int index)
        {
            // The ExChar and field lists are filled once here. The filling list is also rebuilt on
            // every LoadData, because the fillings it offers depend on the current data.
            CreateComboBoxExChar(index);
            CreateComboBoxFieldName(index);
            CreateComboBoxFilling(index);
        }

        /// <summary>
        /// 任意データコンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBoxExChar(int index)
        {
            // The property is found by name: the per-join prefix from GetJoinPropertyName plus a
            // suffix. Its converter's standard values, requested with a context holding this
            // form's Site, mInstance and the property, supply the list. No converter, or one
            // without standard values, clears the list.
            string propertyName = LayoutItemField.GetJoinPropertyName(index) + "ExCharNo";
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
            TypeConverter converter = property?.Converter;
            TypeConverter.StandardValuesCollection values;
            if (converter != null)
            {
                var context = new TypeDescriptorContext(Site, mInstance, property);
                if (converter.GetStandardValuesSupported(context)) values = converter.GetStandardValues(context);
                else values = null;
            }
            else
            {
                values = null;
            }
            if (values == null)
            {
                comboBoxExChar.Items.Clear();
                return;
            }

            // Each standard value is a number that is resolved to its ProjectExChar; when
            // ProjectFinder is null no items are added.
            var items = new System.Collections.Generic.List<DalleTro.Projects.ProjectExChar>();
            DalleTro.Finder.ProjectItemFinder projectItemFinder = mInstance.ProjectFinder;
            if (projectItemFinder != null)
            {
                foreach (object exCharNo in values)
                {
                    items.Add(projectItemFinder.GetProjectExChar((int)exCharNo));
                }
            }
            // Items are appended without clearing the list; only the constructor calls this
            // method.
            foreach (DalleTro.Projects.ProjectExChar exChar in items)
            {
                if (exChar != null) comboBoxExChar.Items.Add(exChar);  // 任意データ設定にない情報は登録しない
            }
        }

        /// <summary>
        /// データ項目コンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBoxFieldName(int index)
        {
            string propertyName = LayoutItemField.GetJoinPropertyName(index) + "FieldName";
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
            TypeConverter converter = property?.Converter;
            TypeConverter.StandardValuesCollection values;
            if (converter != null)
            {
                var context = new TypeDescriptorContext(Site, mInstance, property);
                if (converter.GetStandardValuesSupported(context)) values = converter.GetStandardValues(context);
                else values = null;
            }
            else
            {
                values = null;
            }
            if (values == null)
            {
                comboBoxFieldName.Items.Clear();
                return;
            }

            // Values are added as the converter returns them;
            // comboBoxFieldName_SelectionChangeCommitted reads the selected item back as a
            // display-name string.
            foreach (object fieldName in values)
            {
                comboBoxFieldName.Items.Add(fieldName);
            }
        }

        /// <summary>
        /// 詰めコンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBoxFilling(int index)
        {
            string propertyName = LayoutItemField.GetJoinPropertyName(index) + "Filling";
            PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
            TypeConverter converter = property?.Converter;
            TypeConverter.StandardValuesCollection values;
            if (converter != null)
            {
                var context = new TypeDescriptorContext(Site, mInstance, property);
                if (converter.GetStandardValuesSupported(context)) values = converter.GetStandardValues(context);
                else values = null;
            }
            else
            {
                values = null;
            }
            // The list is cleared and rebuilt each time, so it always follows the current filling
            // and the item's space-filling rule.
            comboBoxFilling.Items.Clear();
            if (values != null)
            {
                bool isSpaceFillingEnabled = mInstance.IsEnabledJoinSpaceFilling;
                foreach (object value in values)
                {
                    bool enabled;
                    if (value is DalleTro.PrinterInfos.FillingTypes)
                    {
                        var filling = (DalleTro.PrinterInfos.FillingTypes)value;
                        // mData is null during the constructor call, so at that point no filling
                        // counts as current.
                        bool isCurrentFilling = (mData == null) ? false : mData.Filling == filling;
                        // Space fillings are listed only when the item allows them or when one of
                        // them is the stored filling, so stored data stays selectable. Example:
                        // with space filling not allowed and AlignRightWithSpace stored,
                        // AlignRightWithSpace is kept and AlignLeftWithSpace is dropped.
                        if (isSpaceFillingEnabled || isCurrentFilling)
                        {
                            enabled = true;
                        }
                        else
                        {
                            switch (filling)
                            {
                            case DalleTro.PrinterInfos.FillingTypes.AlignLeftWithSpace:
                            case DalleTro.PrinterInfos.FillingTypes.AlignRightWithSpace:
                                enabled = false;
                                break;
                            default:
                                enabled = true;
                                break;
                            }
                        }
                    }
                    else
                    {
                        // Values that are not FillingTypes are always listed.
                        enabled = true;
                    }
                    if (enabled) comboBoxFilling.Items.Add(value);
                }
            }
        }

        /// <summary>
        /// 入力値コンボボックスに読み込みます。
        /// </summary>
        private void LoadData()
        {
            // 設計画面では都度の計算が必要
            bool isWizard = mInstance is LayoutItemBarcode barcode ? barcode.Wizard : false;
            // For wizard barcode items the Enabled state cannot be changed, so the check box is
            // greyed out but still shows the stored value.
            checkBoxEnabled.Enabled = !isWizard;
            // Setting Checked, Text, SelectedItem or Value from code raises neither Click,
            // Validating nor SelectionChangeCommitted, so the Load methods do not re-enter the
            // handlers that call them.
            checkBoxEnabled.Checked = mData.Enabled;

            // The filling list is rebuilt before LoadFieldCopy, which selects the stored filling
            // in it; rebuilding it afterwards would clear that selection.
            CreateComboBoxFilling(mIndex);

            LoadName();
            LoadInputText();
            LoadExChar();
            LoadFieldCopy();
        }

        /// <summary>
        /// 項目名コンボボックスに読み込みます。
        /// </summary>
        private void LoadName()
        {
            bool isWizard = mInstance is LayoutItemBarcode barcode ? barcode.Wizard : false;
            // The name box is editable only for wizard barcode items whose join is enabled.
            textBoxName.Enabled = isWizard && mData.Enabled;
            textBoxName.Text = mData.Name;
        }

        /// <summary>
        /// 入力値コンボボックスに読み込みます。
        /// </summary>
        private void LoadInputText()
        {
            // 設計画面では都度の計算が必要
            bool isWizard;
            if (mInstance is LayoutItemBarcode barcode) isWizard = barcode.Wizard;
            else isWizard = false;

            DalleTro.Files.JoinTypes joinType = mData.JoinType;

            bool isEditable, isTextEditable;
            // A disabled join, the PriceCheckDigit type or a sequence item makes the text-related
            // radio buttons and the text box read-only.
            if (mData.Enabled && mData.JoinType!= DalleTro.Files.JoinTypes.PriceCheckDigit &&
                !(mInstance is LayoutItemSequence))  // シーケンスはスキップを指定できるため
            {
                isEditable = true;
                switch (joinType)
                {
                // Only these types take a value typed into the text box.
                case DalleTro.Files.JoinTypes.Input:
                case DalleTro.Files.JoinTypes.Text:
                case DalleTro.Files.JoinTypes.BinaryData:
                    isTextEditable = true;
                    break;
                default:
                    isTextEditable = false;
                    break;
                }
            }
            else
            {
                isEditable = false;
                isTextEditable = false;
            }
            // The Input button also needs a wizard barcode item.
            radioButtonInput.Enabled = (isEditable && isWizard);
            radioButtonText.Enabled = isEditable;
            radioButtonBinary.Enabled = isEditable;
            textBoxText.Enabled = isTextEditable;
            // All three buttons are set, so a type outside this group leaves none of them checked.
            radioButtonInput.Checked = (joinType == DalleTro.Files.JoinTypes.Input);
            radioButtonText.Checked = (joinType == DalleTro.Files.JoinTypes.Text);
            radioButtonBinary.Checked = (joinType == DalleTro.Files.JoinTypes.BinaryData);

            switch (joinType)
            {
            // Uses the same two-digit uppercase hex form as textBoxText_Validating; example: bytes
            // 0x01 and 0xAB give "01AB".
            case DalleTro.Files.JoinTypes.BinaryData:
                var hexText = new System.Text.StringBuilder();
                foreach (byte dataByte in mData.BinaryData)
                {
                    hexText.Append(dataByte.ToString("X2", CultureInfo.InvariantCulture));  // 16進数
                }
                textBoxText.Text = hexText.ToString();
                break;
            default:
                textBoxText.Text = mData.Text;
                break;
            }
        }

        /// <summary>
        /// 任意データコンボボックスに読み込みます。
        /// </summary>
        private void LoadExChar()
        {
            bool isExCharAvailable, isExChar;
            // ExChar controls follow the same rule for disabled joins and PriceCheckDigit, without
            // the sequence exception used for the text controls.
            if (mData.Enabled && mData.JoinType != DalleTro.Files.JoinTypes.PriceCheckDigit)
            {
                // The ExChar button needs the item to allow that data type; the list is editable
                // only while ExChar is the selected type.
                isExCharAvailable = mInstance.IsEnabledDataTypeExChar;
                isExChar = mData.JoinType == DalleTro.Files.JoinTypes.ExChar;
            }
            else
            {
                isExCharAvailable = false;
                isExChar = false;
            }
            radioButtonExChar.Enabled = isExCharAvailable;
            comboBoxExChar.Enabled = isExChar;
            radioButtonExChar.Checked = (mData.JoinType == DalleTro.Files.JoinTypes.ExChar);
            ProjectItemFinder projectItemFinder = mInstance.ProjectFinder;
            // The stored number is resolved to its ProjectExChar and selected in the list; with no
            // ProjectFinder the selection is cleared.
            if (projectItemFinder != null) comboBoxExChar.SelectedItem = projectItemFinder.GetProjectExChar(mData.ExCharNo);
            else comboBoxExChar.SelectedItem = null;
        }

        /// <summary>
        /// データ項目コンボボックスに読み込みます。
        /// </summary>
        private void LoadFieldCopy()
        {
            SetupUpDownMaximum(mIndex);  // 設計画面は都度の計算が必要。開始と長さの系列に数値が変化した実績がある。

            // The stored file form of the name is converted to the display form, which the list
            // holds and GetLayoutItem is given.
            string fieldName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mData.FieldName, mInstance.LayoutFinder);
            if (mData.Enabled && mData.JoinType != DalleTro.Files.JoinTypes.PriceCheckDigit)
            {
                // The copy button is available for every enabled join except PriceCheckDigit.
                bool isCopyEnabled = true;
                bool isFieldCopy = mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy;
                LayoutItem item = mInstance.LayoutFinder?.GetLayoutItem(fieldName);
                bool isStartEnabled, isLengthEnabled, isFillingEnabled;
                // Start, length and filling are editable only for the copy types whose referenced
                // item is found and is a LayoutItemField; the static checks then decide each one
                // from that field and the stored value.
                if ((mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy || mData.JoinType == DalleTro.Files.JoinTypes.FieldCopyUserDefinition) && item is LayoutItemField field)
                {
                    isStartEnabled = LayoutItemField.IsEnabledJoinFieldCopyStart(field, mData.FieldCopyStart);
                    isLengthEnabled = LayoutItemField.IsEnabledJoinFieldCopyLength(field, mData.FieldCopyLength);
                    isFillingEnabled = mInstance.IsEnabledJoinFilling(field, mData.Filling, mData.FieldCopyEditType);
                }
                else
                {
                    isStartEnabled = false;
                    isLengthEnabled = false;
                    isFillingEnabled = false;
                }
                radioButtonCopy.Enabled = isCopyEnabled;
                // The field list is editable only for FieldCopy, not for FieldCopyUserDefinition.
                comboBoxFieldName.Enabled = isFieldCopy;
                numericUpDownStart.Enabled = isStartEnabled;
                numericUpDownLength.Enabled = isLengthEnabled;
                comboBoxFilling.Enabled = isFillingEnabled;
            }
            else
            {
                radioButtonCopy.Enabled = false;
                comboBoxFieldName.Enabled = false;
                numericUpDownStart.Enabled = false;
                numericUpDownLength.Enabled = false;
                comboBoxFilling.Enabled = false;
            }
            // These assignments run even when the controls are disabled, so they always show the
            // stored data.
            radioButtonCopy.Checked = mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy;

            comboBoxFieldName.SelectedItem = fieldName;
            // NumericUpDown throws when Value lies outside Minimum and Maximum; SetupUpDownMaximum
            // at the top widened both ranges to include the stored numbers.
            numericUpDownStart.Value = mData.FieldCopyStart;
            numericUpDownLength.Value = mData.FieldCopyLength;
            comboBoxFilling.SelectedItem = mData.Filling;
        }

        /// <summary>
        /// 開始位置と長さの入力可能範囲を計算します。
        /// </summary>
        private void SetupUpDownMaximum(int index)
        {
            LayoutItemField field;
            int startMax;

            // 項目の桁数
            int startMin = 1;
            // The start range runs from 1 to the referenced field's Length, but is at least 1 to
            // 1; with no finder or no field it is 1 to 1.
            LayoutItemFinder layoutFinder = mInstance.LayoutFinder;
            if (layoutFinder != null)
            {
                string fieldName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mData.FieldName, mInstance.LayoutFinder);
                field = layoutFinder.GetLayoutItem(fieldName) as LayoutItemField;
            }
            else field = null;
            if (field != null)
            {
                // Example: Length 10 gives 1 to 10, and Length 0 gives 1 to 1.
                startMax = Math.Max(field.Length, startMin);
            }
            else
            {
                startMax = Math.Max(1, startMin);
            }

            // The length range comes from the item's per-join limits, with the maximum raised to
            // the minimum when it falls below.
            int lengthMin = mInstance.GetJoinFieldCopyLengthMin(index, mData);
            int lengthMax = Math.Max(mInstance.GetJoinFieldCopyLengthMax(index, mData), lengthMin);
            // Both ranges are widened to contain the stored start and length, so loading data
            // outside them does not throw in LoadFieldCopy. Example: field Length 5 and a stored
            // start of 7 give a start range of 1 to 7.
            startMin = Math.Min(startMin, mData.FieldCopyStart);
            startMax = Math.Max(startMax, mData.FieldCopyStart);
            lengthMin = Math.Min(lengthMin, mData.FieldCopyLength);
            lengthMax = Math.Max(lengthMax, mData.FieldCopyLength);

            numericUpDownStart.Minimum = startMin;
            numericUpDownStart.Maximum = startMax;
            numericUpDownLength.Minimum = lengthMin;
            numericUpDownLength.Maximum = lengthMax;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateEnabled()
        {
            bool isValid;
            try
            {
                // Each delegated check follows the same pattern: the PropertyInputCheck method
                // throws with a user-facing message, which is shown here as a warning, and the
                // result becomes false.
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "Enabled";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                PropertyInputCheck.CheckInputJoinEnabled(mIndex, checkBoxEnabled.Checked, mInstance, property);
                isValid = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateName()
        {
            bool isValid = true;
            try
            {
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "Name";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                // Any exception from the check, including one from the property lookup, makes the
                // name invalid.
                PropertyInputCheck.CheckInputJoinName(mIndex, textBoxName.Text, mInstance, property);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateJoinType()
        {
            bool isValid = true;
            // PriceCheckDigit joins skip the type check and count as valid.
            if (mData.JoinType != DalleTro.Files.JoinTypes.PriceCheckDigit)
            {
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "JoinType";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                DalleTro.Files.JoinTypes joinType;
                if (radioButtonInput.Checked) joinType = DalleTro.Files.JoinTypes.Input;
                else if (radioButtonText.Checked) joinType = DalleTro.Files.JoinTypes.Text;
                else if (radioButtonBinary.Checked) joinType = DalleTro.Files.JoinTypes.BinaryData;
                else if (radioButtonExChar.Checked) joinType = DalleTro.Files.JoinTypes.ExChar;
                else if (radioButtonCopy.Checked) joinType = DalleTro.Files.JoinTypes.FieldCopy;
                else
                {
                    // When no button is checked, a not-selected warning names the property and the
                    // check fails.
                    string parameterName = PropertyInputCheck.GetParameterName(property);
                    string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, parameterName);
                    MessageBox.Show(
                      message,
                      LibraryConfiguration.Default.ApplicationTitle,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning);
                    // This value only satisfies definite assignment. With isValid set to false it is
                    // never checked.
                    joinType = DalleTro.Files.JoinTypes.Text;
                    isValid = false;
                }
                if (isValid)
                {
                    try
                    {
                        // Only a type that was selected reaches this check.
                        PropertyInputCheck.CheckInputJoinType(mIndex, joinType, mInstance, property);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                          ex.Message,
                          LibraryConfiguration.Default.ApplicationTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);
                        isValid = false;
                    }
                }
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateText()
        {
            bool isValid;
            try
            {
                PropertyDescriptor property;
                // The inner try separates the printer-font warning, which the user may accept,
                // from other failures, which fall to the outer catch and reject the value.
                try
                {
                    switch (mData.JoinType)
                    {
                    case DalleTro.Files.JoinTypes.BinaryData:
                        {
                            string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "BinaryData";
                            property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                            // Binary text is first parsed into bytes and then the bytes are
                            // checked; either step may throw.
                            byte[] binaryData = PropertyInputCheck.CheckInputBinaryDataString(textBoxText.Text, mInstance, property);
                            PropertyInputCheck.CheckInputJoinBinaryData(mIndex, binaryData, mInstance, mData, property);
                        }
                        break;
                    default:
                        {
                            string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "Text";
                            property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                            PropertyInputCheck.CheckInputJoinText(mIndex, textBoxText.Text, mInstance, mData, property);
                        }
                        break;
                    }
                    isValid = true;
                }
                catch (CharNotInRangePrinterFontException ex)
                {
                    // OK accepts the text despite the warning; Cancel rejects it.
                    DialogResult answer = MessageBox.Show(
                      ex.Message,
                      LibraryConfiguration.Default.ApplicationTitle,
                      MessageBoxButtons.OKCancel,
                      MessageBoxIcon.Warning);
                    if (answer == DialogResult.Cancel) isValid = false;
                    else isValid = true;
                    // property is assigned so that it is definitely set on this path as well.
                    property = null;
                }
                // An empty Text or BinaryData value on an enabled join needs confirmation: Cancel
                // rejects it and OK keeps it valid. Input and the other types skip this step.
                if (isValid && mData.Enabled)
                {
                    switch (mData.JoinType)
                    {
                    case DalleTro.Files.JoinTypes.Text:
                    case DalleTro.Files.JoinTypes.BinaryData:
                        if (string.IsNullOrEmpty(textBoxText.Text))
                        {
                            string parameterName = PropertyInputCheck.GetParameterName(property);
                            string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputDataEmptyError, parameterName);
                            DialogResult answer = MessageBox.Show(
                              message,
                              LibraryConfiguration.Default.ApplicationTitle,
                              MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Warning);
                            if (answer == DialogResult.Cancel) isValid = false;
                        }
                        break;
                    }
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateExChar()
        {
            bool isValid;
            // Only a missing selection fails; which entry is chosen is not checked here.
            if (comboBoxExChar.SelectedItem == null)
            {
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "ExCharNo";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                string parameterName = PropertyInputCheck.GetParameterName(property);
                string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, parameterName);
                MessageBox.Show(
                  message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateFieldName()
        {
            bool isValid;
            // Only a missing selection fails; the chosen field itself is not checked here.
            if (comboBoxFieldName.SelectedItem == null)
            {
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "FieldName";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                string parameterName = PropertyInputCheck.GetParameterName(property);
                string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, parameterName);
                MessageBox.Show(
                  message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateCopyStart()
        {
            bool isValid;
            try
            {
                int start = (int)numericUpDownStart.Value;
                LayoutItem item;
                int startMin;  // 開始位置入力UIをデータ項目の設定桁数をもとに制限しているため、到達できないコードだが。
                int startMax;
                LayoutItemFinder layoutFinder = mInstance.LayoutFinder;
                if (layoutFinder != null)
                {
                    string fieldName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mData.FieldName, layoutFinder);
                    item = layoutFinder.GetLayoutItem(fieldName);
                }
                else item = null;
                if (item is LayoutItemField field)
                {
                    startMin = 1;
                    startMax = Math.Max(field.Length, startMin);
                }
                else
                {
                    startMin = 1;
                    startMax = 1;
                }
                // SetupUpDownMaximum widens the up-down to include a stored start, so a value
                // beyond the field's Length can still reach this check. Example: Length 8 and
                // start 9 fail, with 1 and 8 in the message.
                if (start < startMin || startMax < start)
                {
                    string message;
                    string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "FieldCopyStart";
                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                    string parameterName = PropertyInputCheck.GetParameterName(property);
                    // When the range holds a single value, the message names that value instead of
                    // a range.
                    if (startMin == startMax)
                    {
                        message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputOtherThanSpecifiedValueError, parameterName, startMin);
                    }
                    else
                    {
                        message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputRangeError, parameterName, startMin, startMax);
                    }
                    // The exception is caught just below and shown as a warning, like the
                    // delegated checks.
                    throw new ArgumentException(message);
                }
                isValid = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateCopyLength()
        {
            bool isValid;
            try
            {
                int length = (int)numericUpDownLength.Value;
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "FieldCopyLength";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                // The length check also receives mData, so its limits can depend on the stored
                // join settings.
                PropertyInputCheck.CheckInputJoinFieldCopyLength(mIndex, length, mInstance, mData, property);
                isValid = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            return isValid;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateFilling()
        {
            bool isValid;
            // Only a missing selection fails; the list already holds only the fillings
            // CreateComboBoxFilling allowed.
            if (comboBoxFilling.SelectedItem == null)
            {
                string propertyName = LayoutItemField.GetJoinPropertyName(mIndex) + "Filling";
                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(mInstance, propertyName, false);
                string parameterName = PropertyInputCheck.GetParameterName(property);
                string message = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, parameterName);
                MessageBox.Show(
                  message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                isValid = false;
            }
            else
            {
                isValid = true;
            }
            return isValid;
        }

        /// <summary>
        /// ヘルプを表示します。
        /// </summary>
        private void ShowHelp()
        {
            // The dialog's type name is the help key used for both the caption help button and F1.
            DalleTro.Help.HelpInfo.ShowHelp(nameof(JoinDialog));
        }

        #endregion
    }
}
