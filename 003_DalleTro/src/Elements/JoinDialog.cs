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
            InitializeComponent();

            mIndex = index;
            mInstance = instance;
            // mData stays null until the Data property is set. Every event handler and LoadData
            // dereference it, so Data must be assigned before the dialog is shown.
            mData = null;

            // The resource caption acts as a format string whose {0} receives the 1-based join
            // number, so index 0 shows as 1.
            Text = string.Format(CultureInfo.InvariantCulture, Text, index + 1);
            // This runs while mData is still null, so the filling list built here leaves out the
            // space fillings unless the instance allows them. LoadData rebuilds that list once
            // data arrives.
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
                // Assigning new data redraws every control from it. Callers read the edited object
                // back through this same property.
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
                TextBox a = sender as TextBox;
                if (a != null)
                {
                    a.SelectAll();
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
                NumericUpDown a = sender as NumericUpDown;
                if (a != null)
                {
                    // NumericUpDown has no SelectAll, so the whole displayed text is selected by
                    // range, which lets typing replace the value.
                    a.Select(0, a.Text.Length);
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
                bool b = checkBoxEnabled.Checked;
                // Click also fires when the state is unchanged, so the comparison avoids a
                // redundant reload.
                if (mData.Enabled != b)
                {
                    mData.Enabled = b;
                    if (b)
                    {
                        if (mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy ||
                            mData.JoinType == DalleTro.Files.JoinTypes.FieldCopyUserDefinition)
                        {
                            // When this instance does not permit space filling, a stored space
                            // filling would be missing from the rebuilt filling list. It is
                            // switched to right-aligned zero fill so the combo box still shows a
                            // valid choice.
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
                    // The reload re-evaluates which controls are enabled, since nearly all of them
                    // depend on the Enabled flag.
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
                // Validating fires on every focus loss, so the model is only touched when the text
                // actually differs.
                if (mData.Name != textBoxName.Text)
                {
                    mData.Name = textBoxName.Text;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // Cancelling keeps focus in the text box until an accepted value is entered.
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
                DalleTro.Files.JoinTypes a;
                if (radioButtonInput.Checked) a = DalleTro.Files.JoinTypes.Input;
                else if (radioButtonText.Checked) a = DalleTro.Files.JoinTypes.Text;
                else if (radioButtonBinary.Checked) a = DalleTro.Files.JoinTypes.BinaryData;
                else if (radioButtonExChar.Checked) a = DalleTro.Files.JoinTypes.ExChar;
                else if (radioButtonCopy.Checked) a = DalleTro.Files.JoinTypes.FieldCopy;
                else a = mData.JoinType;

                if (mData.JoinType != a)
                {
                    mData.JoinType = a;
                    if (mData.Enabled)
                    {
                        // Only plain FieldCopy is reachable from the radio buttons, so only that
                        // type gets the zero-fill fallback here. The same rule is applied when the
                        // segment is switched on.
                        if (a == DalleTro.Files.JoinTypes.FieldCopy && !(mInstance.IsEnabledJoinSpaceFilling))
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
                switch (mData.JoinType)
                {
                case DalleTro.Files.JoinTypes.BinaryData:
                    {
                        var a = new System.Text.StringBuilder();
                        // The stored bytes are rendered the way the text box shows them, two
                        // uppercase hex digits per byte (0x0A, 0xFF gives "0AFF"). Unchanged input
                        // is therefore not parsed again.
                        foreach (byte b in mData.BinaryData)
                        {
                            a.Append(b.ToString("X2", CultureInfo.InvariantCulture));  // 16進数
                        }
                        if (a.ToString() != textBoxText.Text)
                        {
                            string c = LayoutItemField.GetJoinPropertyName(mIndex) + "BinaryData";
                            PropertyDescriptor d = TypeDescriptorUtility.GetProperty(mInstance, c, false);
                            // Parsing throws on malformed hex. The catch below then cancels
                            // Validating, and mData.BinaryData keeps its previous bytes.
                            mData.BinaryData = PropertyInputCheck.CheckInputBinaryDataString(textBoxText.Text, mInstance, d);
                            LoadData();
                        }
                    }
                    break;
                default:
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
                int a;
                DalleTro.Projects.ProjectExChar b = (DalleTro.Projects.ProjectExChar)comboBoxExChar.SelectedItem;
                // An empty selection is stored as number 0.
                if (b == null) a = 0;
                else a = b.No;
                if (mData.ExCharNo != a)
                {
                    mData.ExCharNo = a;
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
                string a = (string)comboBoxFieldName.SelectedItem;
                // The combo box lists display names while the data keeps the file form of the
                // name. The lookup just below still uses the display name a.
                string b = LayoutItemField.ConvertReferenceFieldNameFromDisplayToFile(a, mInstance.LayoutFinder);
                if (mData.FieldName != b)
                {
                    mData.FieldName = b;
                    if (!string.IsNullOrEmpty(mData.FieldName))
                    {
                        LayoutItemField c = mInstance.LayoutFinder?.GetLayoutItem(a) as LayoutItemField;
                        int d;
                        if (c != null)
                        {
                            d = c.ReferenceFieldLength;
                            // The default length is the referenced field's length capped at this
                            // join's maximum, with a floor of 1. For example, length 12 with a
                            // maximum of 8 gives 8, and 0 gives 1.
                            d = Math.Min(d, mInstance.GetJoinFieldCopyLengthMax(mIndex));
                            if (d <= 0) d = 1;
                        }
                        else d = 1;
                        // Picking a new source field always restarts the copy at position 1.
                        mData.FieldCopyStart = 1;
                        mData.FieldCopyLength = d;

                        // Date/time parts and sequences default to right-aligned zero fill, and
                        // binary fields to no fill. For other field types the previous filling is
                        // kept.
                        if (c is LayoutItemDateTimePart)  // 項目の型情報で変えちゃう
                        {
                            mData.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                        }
                        else if (c is LayoutItemSequence)  // 項目の型情報で変えちゃう
                        {
                            mData.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                        }
                        else if (c is LayoutItemBinaryData)
                        {
                            mData.Filling = DalleTro.PrinterInfos.FillingTypes.NotFill;
                        }
                    }
                    // The spinner ranges are recomputed for the new field before LoadData assigns
                    // Value, because a Value outside Minimum and Maximum throws.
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
                // The spinner's range already bounds the value, so the cast to int cannot
                // overflow.
                int a = (int)numericUpDownStart.Value;
                if (mData.FieldCopyStart != a)
                {
                    mData.FieldCopyStart = a;
                    LoadData();
                }
            }
            catch (Exception ex)
            {
                // A throwing setter cancels Validating and keeps focus in the spinner.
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
                int a = (int)numericUpDownLength.Value;
                if (mData.FieldCopyLength != a)
                {
                    mData.FieldCopyLength = a;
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
                // The items are boxed FillingTypes values, so the cast matches what
                // CreateComboBoxFilling added. DropDownList style means an item is always selected
                // when this event fires.
                DalleTro.PrinterInfos.FillingTypes a = (DalleTro.PrinterInfos.FillingTypes)comboBoxFilling.SelectedItem;
                if (mData.Filling != a)
                {
                    mData.Filling = a;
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
            // The checks follow the on-screen order. The first failure focuses its control and
            // returns, so the dialog stays open. Controls that are disabled are skipped, because
            // their values do not apply to the chosen join type.
            try
            {
                // 有効
                bool a = ValidateEnabled();
                if (!a)
                {
                    checkBoxEnabled.Select();
                    return;
                }
                // 項目名
                if (textBoxName.Enabled)
                {
                    bool b = ValidateName();
                    if (!b)
                    {
                        // SelectAll followed by Select focuses the box with its text highlighted,
                        // so a retyped value replaces the rejected one.
                        textBoxName.SelectAll();
                        textBoxName.Select();
                        return;
                    }
                }
                // データ読取種別
                if (checkBoxEnabled.Checked)
                {
                    bool c = ValidateJoinType();
                    if (!c)
                    {
                        // ValidateJoinType has already shown its own message. No single control
                        // receives focus, since the choice spans several radio buttons.
                        return;
                    }
                }
                // テキスト
                if (textBoxText.Enabled)
                {
                    bool d = ValidateText();
                    if (!d)
                    {
                        textBoxText.SelectAll();
                        textBoxText.Select();
                        return;
                    }
                }
                // 任意データ
                if (comboBoxExChar.Enabled)
                {
                    bool e1 = ValidateExChar();
                    if (!e1)
                    {
                        comboBoxExChar.Select();
                        return;
                    }
                }
                // データ項目
                if (comboBoxFieldName.Enabled)
                {
                    bool f = ValidateFieldName();
                    if (!f)
                    {
                        comboBoxFieldName.Select();
                        return;
                    }
                }
                // 開始位置
                if (numericUpDownStart.Enabled)
                {
                    bool g = ValidateCopyStart();
                    if (!g)
                    {
                        numericUpDownStart.Select(0, numericUpDownStart.Text.Length);
                        numericUpDownStart.Select();
                        return;
                    }
                }
                // 長さ
                if (numericUpDownLength.Enabled)
                {
                    bool h = ValidateCopyLength();
                    if (!h)
                    {
                        numericUpDownLength.Select(0, numericUpDownLength.Text.Length);
                        numericUpDownLength.Select();
                        return;
                    }
                }
                // 詰め
                if (comboBoxFilling.Enabled)
                {
                    bool i = ValidateFilling();
                    if (!i)
                    {
                        comboBoxFilling.Select();
                        return;
                    }
                }

                // Setting DialogResult closes the modal dialog. Cancel is handled by buttonCancel
                // through CancelButton, without running these checks.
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
                // Cancelling the event stops the form from entering the question-mark cursor mode,
                // and help opens directly instead.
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
                // Marking the event handled stops F1 from also reaching the parent controls' help
                // handlers.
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
            CreateComboBoxExChar(index);
            CreateComboBoxFieldName(index);
            CreateComboBoxFilling(index);
        }

        /// <summary>
        /// 任意データコンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBoxExChar(int index)
        {
            // The property name is built from the join index, so each join number reads its own
            // descriptor and converter on the layout item.
            string a = LayoutItemField.GetJoinPropertyName(index) + "ExCharNo";
            PropertyDescriptor d = TypeDescriptorUtility.GetProperty(mInstance, a, false);
            TypeConverter b = d?.Converter;
            TypeConverter.StandardValuesCollection c;
            if (b != null)
            {
                var context = new TypeDescriptorContext(Site, mInstance, d);
                // If the converter offers no standard values, the list stays empty.
                if (b.GetStandardValuesSupported(context)) c = b.GetStandardValues(context);
                else c = null;
            }
            else
            {
                c = null;
            }
            if (c == null)
            {
                // ValidateExChar will then reject the empty selection when OK is pressed.
                comboBoxExChar.Items.Clear();
                return;
            }

            var items = new System.Collections.Generic.List<DalleTro.Projects.ProjectExChar>();
            DalleTro.Finder.ProjectItemFinder projectItemFinder = mInstance.ProjectFinder;
            if (projectItemFinder != null)
            {
                // Each number is resolved to its project entry. Without a project finder the list
                // stays empty.
                foreach (object x in c)
                {
                    items.Add(projectItemFinder.GetProjectExChar((int)x));
                }
            }
            foreach (DalleTro.Projects.ProjectExChar y in items)
            {
                // Numbers with no project entry resolve to null and are left out.
                if (y != null) comboBoxExChar.Items.Add(y);  // 任意データ設定にない情報は登録しない
            }
        }

        /// <summary>
        /// データ項目コンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBoxFieldName(int index)
        {
            string a = LayoutItemField.GetJoinPropertyName(index) + "FieldName";
            PropertyDescriptor d = TypeDescriptorUtility.GetProperty(mInstance, a, false);
            TypeConverter b = d?.Converter;
            TypeConverter.StandardValuesCollection c;
            if (b != null)
            {
                var context = new TypeDescriptorContext(Site, mInstance, d);
                if (b.GetStandardValuesSupported(context)) c = b.GetStandardValues(context);
                else c = null;
            }
            else
            {
                c = null;
            }
            if (c == null)
            {
                comboBoxFieldName.Items.Clear();
                return;
            }

            foreach (object i in c)
            {
                comboBoxFieldName.Items.Add(i);
            }
        }

        /// <summary>
        /// 詰めコンボボックスに値を登録します。
        /// </summary>
        private void CreateComboBoxFilling(int index)
        {
            string a = LayoutItemField.GetJoinPropertyName(index) + "Filling";
            PropertyDescriptor d = TypeDescriptorUtility.GetProperty(mInstance, a, false);
            TypeConverter b = d?.Converter;
            TypeConverter.StandardValuesCollection c;
            if (b != null)
            {
                var context = new TypeDescriptorContext(Site, mInstance, d);
                if (b.GetStandardValuesSupported(context)) c = b.GetStandardValues(context);
                else c = null;
            }
            else
            {
                c = null;
            }
            // The list is cleared and refilled on every reload, because which fillings appear
            // depends on both the instance and the current data.
            comboBoxFilling.Items.Clear();
            if (c != null)
            {
                bool b1 = mInstance.IsEnabledJoinSpaceFilling;
                foreach (object x in c)
                {
                    bool enabled;
                    if (x is DalleTro.PrinterInfos.FillingTypes)
                    {
                        var x2 = (DalleTro.PrinterInfos.FillingTypes)x;
                        // The currently stored filling is always listed, even if it is a space
                        // filling that the instance does not allow. Otherwise the existing
                        // selection could not be shown.
                        bool b2 = (mData == null) ? false : mData.Filling == x2;
                        if (b1 || b2)
                        {
                            enabled = true;
                        }
                        else
                        {
                            switch (x2)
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
                        enabled = true;
                    }
                    // Values that are not FillingTypes are passed through unfiltered.
                    if (enabled) comboBoxFilling.Items.Add(x);
                }
            }
        }

        /// <summary>
        /// 入力値コンボボックスに読み込みます。
        /// </summary>
        private void LoadData()
        {
            // 設計画面では都度の計算が必要
            bool c = mInstance is LayoutItemBarcode d ? d.Wizard : false;
            // For wizard barcodes the Enabled flag cannot be changed in this dialog.
            checkBoxEnabled.Enabled = !c;
            checkBoxEnabled.Checked = mData.Enabled;

            // The filling list must be rebuilt before LoadFieldCopy selects mData.Filling, so that
            // the current value is among the items.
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
            bool b = mInstance is LayoutItemBarcode c ? c.Wizard : false;
            // The name can only be edited for wizard barcodes, and only while the segment is
            // enabled.
            textBoxName.Enabled = b && mData.Enabled;
            textBoxName.Text = mData.Name;
        }

        /// <summary>
        /// 入力値コンボボックスに読み込みます。
        /// </summary>
        private void LoadInputText()
        {
            // 設計画面では都度の計算が必要
            bool enabled;
            if (mInstance is LayoutItemBarcode a) enabled = a.Wizard;
            else enabled = false;

            DalleTro.Files.JoinTypes joinType = mData.JoinType;

            bool b1, b2;
            // PriceCheckDigit segments are not editable here. The same exclusion recurs in
            // LoadExChar and LoadFieldCopy.
            if (mData.Enabled && mData.JoinType!= DalleTro.Files.JoinTypes.PriceCheckDigit &&
                !(mInstance is LayoutItemSequence))  // シーケンスはスキップを指定できるため
            {
                b1 = true;
                switch (joinType)
                {
                case DalleTro.Files.JoinTypes.Input:
                case DalleTro.Files.JoinTypes.Text:
                case DalleTro.Files.JoinTypes.BinaryData:
                    b2 = true;
                    break;
                default:
                    b2 = false;
                    break;
                }
            }
            else
            {
                b1 = false;
                b2 = false;
            }
            // Typed input can only be chosen for wizard barcodes. Text and binary only require the
            // segment to be editable.
            radioButtonInput.Enabled = (b1 && enabled);
            radioButtonText.Enabled = b1;
            radioButtonBinary.Enabled = b1;
            textBoxText.Enabled = b2;
            radioButtonInput.Checked = (joinType == DalleTro.Files.JoinTypes.Input);
            radioButtonText.Checked = (joinType == DalleTro.Files.JoinTypes.Text);
            radioButtonBinary.Checked = (joinType == DalleTro.Files.JoinTypes.BinaryData);

            switch (joinType)
            {
            case DalleTro.Files.JoinTypes.BinaryData:
                var a2 = new System.Text.StringBuilder();
                // BinaryData is shown in the same uppercase two-digit hex form that
                // textBoxText_Validating compares against.
                foreach (byte c in mData.BinaryData)
                {
                    string d = c.ToString("X2", CultureInfo.InvariantCulture);  // 16進数
                    a2.Append(d);
                }
                textBoxText.Text = a2.ToString();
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
            bool a, b;
            if (mData.Enabled && mData.JoinType != DalleTro.Files.JoinTypes.PriceCheckDigit)
            {
                // The ExChar radio button appears only when the item supports that data type,
                // while its combo box follows the selected join type.
                a = mInstance.IsEnabledDataTypeExChar;
                b = mData.JoinType == DalleTro.Files.JoinTypes.ExChar;
            }
            else
            {
                a = false;
                b = false;
            }
            radioButtonExChar.Enabled = a;
            comboBoxExChar.Enabled = b;
            radioButtonExChar.Checked = (mData.JoinType == DalleTro.Files.JoinTypes.ExChar);
            ProjectItemFinder projectItemFinder = mInstance.ProjectFinder;
            // A number with no project entry resolves to null, which clears the selection.
            if (projectItemFinder != null) comboBoxExChar.SelectedItem = projectItemFinder.GetProjectExChar(mData.ExCharNo);
            else comboBoxExChar.SelectedItem = null;
        }

        /// <summary>
        /// データ項目コンボボックスに読み込みます。
        /// </summary>
        private void LoadFieldCopy()
        {
            SetupUpDownMaximum(mIndex);  // 設計画面は都度の計算が必要。開始と長さの系列に数値が変化した実績がある。

            string a = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mData.FieldName, mInstance.LayoutFinder);
            if (mData.Enabled && mData.JoinType != DalleTro.Files.JoinTypes.PriceCheckDigit)
            {
                bool b = true;
                // The field combo box is only active for plain FieldCopy. FieldCopyUserDefinition
                // still lets start, length and filling be edited when the field resolves.
                bool c = mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy;
                LayoutItem d = mInstance.LayoutFinder?.GetLayoutItem(a);
                bool c1, c2, c3;
                // Start, length and filling stay disabled until the named field exists as a
                // LayoutItemField.
                if ((mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy || mData.JoinType == DalleTro.Files.JoinTypes.FieldCopyUserDefinition) && d is LayoutItemField e)
                {
                    c1 = LayoutItemField.IsEnabledJoinFieldCopyStart(e, mData.FieldCopyStart);
                    c2 = LayoutItemField.IsEnabledJoinFieldCopyLength(e, mData.FieldCopyLength);
                    c3 = mInstance.IsEnabledJoinFilling(e, mData.Filling, mData.FieldCopyEditType);
                }
                else
                {
                    c1 = false;
                    c2 = false;
                    c3 = false;
                }
                radioButtonCopy.Enabled = b;
                comboBoxFieldName.Enabled = c;
                numericUpDownStart.Enabled = c1;
                numericUpDownLength.Enabled = c2;
                comboBoxFilling.Enabled = c3;
            }
            else
            {
                radioButtonCopy.Enabled = false;
                comboBoxFieldName.Enabled = false;
                numericUpDownStart.Enabled = false;
                numericUpDownLength.Enabled = false;
                comboBoxFilling.Enabled = false;
            }
            radioButtonCopy.Checked = mData.JoinType == DalleTro.Files.JoinTypes.FieldCopy;

            comboBoxFieldName.SelectedItem = a;
            // These assignments rely on SetupUpDownMaximum above having widened each range to
            // include the stored values, since otherwise they would throw.
            numericUpDownStart.Value = mData.FieldCopyStart;
            numericUpDownLength.Value = mData.FieldCopyLength;
            comboBoxFilling.SelectedItem = mData.Filling;
        }

        /// <summary>
        /// 開始位置と長さの入力可能範囲を計算します。
        /// </summary>
        private void SetupUpDownMaximum(int index)
        {
            LayoutItemField a;
            int a1;

            // 項目の桁数
            int a2 = 1;
            LayoutItemFinder layoutFinder = mInstance.LayoutFinder;
            if (layoutFinder != null)
            {
                // The stored name is in file form and is converted before the lookup, which
                // expects the display form.
                string b = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mData.FieldName, mInstance.LayoutFinder);
                a = layoutFinder.GetLayoutItem(b) as LayoutItemField;
            }
            else a = null;
            if (a != null)
            {
                // The start spans 1 to the field's length, with a minimum upper bound of 1. An
                // unresolved field allows only position 1.
                a1 = Math.Max(a.Length, a2);
            }
            else
            {
                a1 = Math.Max(1, a2);
            }

            int a3 = mInstance.GetJoinFieldCopyLengthMin(index, mData);
            // The length maximum is never below the minimum, so the spinner range is never
            // inverted.
            int a4 = Math.Max(mInstance.GetJoinFieldCopyLengthMax(index, mData), a3);
            // Each range is widened to include the stored start and length, because assigning an
            // out-of-range Value throws. For example, a 5-digit field with a stored start of 7
            // gets a maximum of 7, and ValidateCopyStart reports it on OK.
            a2 = Math.Min(a2, mData.FieldCopyStart);
            a1 = Math.Max(a1, mData.FieldCopyStart);
            a3 = Math.Min(a3, mData.FieldCopyLength);
            a4 = Math.Max(a4, mData.FieldCopyLength);

            numericUpDownStart.Minimum = a2;
            numericUpDownStart.Maximum = a1;
            numericUpDownLength.Minimum = a3;
            numericUpDownLength.Maximum = a4;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateEnabled()
        {
            bool a;
            try
            {
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "Enabled";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                // The check reports failure by throwing, and the exception message becomes the
                // warning text.
                PropertyInputCheck.CheckInputJoinEnabled(mIndex, checkBoxEnabled.Checked, mInstance, c);
                a = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateName()
        {
            bool a = true;
            try
            {
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "Name";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                PropertyInputCheck.CheckInputJoinName(mIndex, textBoxName.Text, mInstance, c);
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateJoinType()
        {
            bool a = true;
            // PriceCheckDigit segments pass unchecked, because their type cannot be chosen here.
            if (mData.JoinType != DalleTro.Files.JoinTypes.PriceCheckDigit)
            {
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "JoinType";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                DalleTro.Files.JoinTypes d;
                if (radioButtonInput.Checked) d = DalleTro.Files.JoinTypes.Input;
                else if (radioButtonText.Checked) d = DalleTro.Files.JoinTypes.Text;
                else if (radioButtonBinary.Checked) d = DalleTro.Files.JoinTypes.BinaryData;
                else if (radioButtonExChar.Checked) d = DalleTro.Files.JoinTypes.ExChar;
                else if (radioButtonCopy.Checked) d = DalleTro.Files.JoinTypes.FieldCopy;
                else
                {
                    string e = PropertyInputCheck.GetParameterName(c);
                    string f = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, e);
                    MessageBox.Show(
                      f,
                      LibraryConfiguration.Default.ApplicationTitle,
                      MessageBoxButtons.OK,
                      MessageBoxIcon.Warning);
                    // This value only satisfies definite assignment. With a set to false it is
                    // never checked.
                    d = DalleTro.Files.JoinTypes.Text;
                    a = false;
                }
                if (a)
                {
                    try
                    {
                        PropertyInputCheck.CheckInputJoinType(mIndex, d, mInstance, c);
                    }
                    catch (Exception ex)
                    {
                        MessageBox.Show(
                          ex.Message,
                          LibraryConfiguration.Default.ApplicationTitle,
                          MessageBoxButtons.OK,
                          MessageBoxIcon.Warning);
                        a = false;
                    }
                }
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateText()
        {
            bool a;
            try
            {
                PropertyDescriptor b;
                try
                {
                    switch (mData.JoinType)
                    {
                    case DalleTro.Files.JoinTypes.BinaryData:
                        {
                            string b2 = LayoutItemField.GetJoinPropertyName(mIndex) + "BinaryData";
                            b = TypeDescriptorUtility.GetProperty(mInstance, b2, false);
                            // The hex text is parsed first, and the resulting bytes are then
                            // checked against the item. Either step may throw.
                            byte[] a1 = PropertyInputCheck.CheckInputBinaryDataString(textBoxText.Text, mInstance, b);
                            PropertyInputCheck.CheckInputJoinBinaryData(mIndex, a1, mInstance, mData, b);
                        }
                        break;
                    default:
                        {
                            string b1 = LayoutItemField.GetJoinPropertyName(mIndex) + "Text";
                            b = TypeDescriptorUtility.GetProperty(mInstance, b1, false);
                            PropertyInputCheck.CheckInputJoinText(mIndex, textBoxText.Text, mInstance, mData, b);
                        }
                        break;
                    }
                    a = true;
                }
                catch (CharNotInRangePrinterFontException ex)
                {
                    // A character outside the printer font's range is a soft warning. OK accepts
                    // the text anyway, and Cancel keeps the dialog open.
                    DialogResult c = MessageBox.Show(
                      ex.Message,
                      LibraryConfiguration.Default.ApplicationTitle,
                      MessageBoxButtons.OKCancel,
                      MessageBoxIcon.Warning);
                    if (c == DialogResult.Cancel) a = false;
                    else a = true;
                    b = null;
                }
                // Empty text or binary on an enabled segment is also a soft warning that OK can
                // accept. Empty typed input is not warned about.
                if (a && mData.Enabled)
                {
                    switch (mData.JoinType)
                    {
                    case DalleTro.Files.JoinTypes.Text:
                    case DalleTro.Files.JoinTypes.BinaryData:
                        if (string.IsNullOrEmpty(textBoxText.Text))
                        {
                            string c = PropertyInputCheck.GetParameterName(b);
                            string d = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputDataEmptyError, c);
                            DialogResult e = MessageBox.Show(
                              d,
                              LibraryConfiguration.Default.ApplicationTitle,
                              MessageBoxButtons.OKCancel,
                              MessageBoxIcon.Warning);
                            if (e == DialogResult.Cancel) a = false;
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
                a = false;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateExChar()
        {
            bool a;
            if (comboBoxExChar.SelectedItem == null)
            {
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "ExCharNo";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                string d = PropertyInputCheck.GetParameterName(c);
                string e = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, d);
                MessageBox.Show(
                  e,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            else
            {
                a = true;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateFieldName()
        {
            bool a;
            if (comboBoxFieldName.SelectedItem == null)
            {
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "FieldName";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                string d = PropertyInputCheck.GetParameterName(c);
                string e = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, d);
                MessageBox.Show(
                  e,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            else
            {
                a = true;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateCopyStart()
        {
            bool a;
            try
            {
                int a1 = (int)numericUpDownStart.Value;
                LayoutItem b;
                // The spinner range normally keeps the start within this window. The recheck still
                // guards against a stored start that the range was widened to include.
                int b3;  // 開始位置入力UIをデータ項目の設定桁数をもとに制限しているため、到達できないコードだが。
                int b4;
                LayoutItemFinder layoutFinder = mInstance.LayoutFinder;
                if (layoutFinder != null)
                {
                    string b1 = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(mData.FieldName, layoutFinder);
                    b = layoutFinder.GetLayoutItem(b1);
                }
                else b = null;
                if (b is LayoutItemField b2)
                {
                    b3 = 1;
                    // The valid start runs from 1 to the field's length, with an upper bound of at
                    // least 1. For example, a 6-digit field accepts 1 to 6.
                    b4 = Math.Max(b2.Length, b3);
                }
                else
                {
                    b3 = 1;
                    b4 = 1;
                }
                if (a1 < b3 || b4 < a1)
                {
                    string d;
                    string c1 = LayoutItemField.GetJoinPropertyName(mIndex) + "FieldCopyStart";
                    PropertyDescriptor c2 = TypeDescriptorUtility.GetProperty(mInstance, c1, false);
                    string c = PropertyInputCheck.GetParameterName(c2);
                    // When the range holds one value, the message names that single value instead
                    // of a range, for example "1" rather than "1 to 1".
                    if (b3 == b4)
                    {
                        d = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputOtherThanSpecifiedValueError, c, b3);
                    }
                    else
                    {
                        d = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.InputRangeError, c, b3, b4);
                    }
                    throw new ArgumentException(d);
                }
                a = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateCopyLength()
        {
            bool a;
            try
            {
                int a1 = (int)numericUpDownLength.Value;
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "FieldCopyLength";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                // The length limits depend on the index and the current mData, so the check is
                // delegated instead of reusing the spinner's range.
                PropertyInputCheck.CheckInputJoinFieldCopyLength(mIndex, a1, mInstance, mData, c);
                a = true;
            }
            catch (Exception ex)
            {
                MessageBox.Show(
                  ex.Message,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            return a;
        }

        /// <summary>
        /// 入力値チェックを行います。
        /// </summary>
        private bool ValidateFilling()
        {
            bool a;
            // DropDownList style makes null the only invalid state. That happens when the current
            // filling is not in the rebuilt list.
            if (comboBoxFilling.SelectedItem == null)
            {
                string b = LayoutItemField.GetJoinPropertyName(mIndex) + "Filling";
                PropertyDescriptor c = TypeDescriptorUtility.GetProperty(mInstance, b, false);
                string d = PropertyInputCheck.GetParameterName(c);
                string e = string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.NotSelectedError, d);
                MessageBox.Show(
                  e,
                  LibraryConfiguration.Default.ApplicationTitle,
                  MessageBoxButtons.OK,
                  MessageBoxIcon.Warning);
                a = false;
            }
            else
            {
                a = true;
            }
            return a;
        }

        /// <summary>
        /// ヘルプを表示します。
        /// </summary>
        private void ShowHelp()
        {
            // The help topic is keyed by the class name, so renaming the class changes which topic
            // opens.
            DalleTro.Help.HelpInfo.ShowHelp(nameof(JoinDialog));
        }

        #endregion
    }
}
