/*
 * Edits one entry, chosen by mIndex, of a field's join data: the source field name, the copy edit
 * type, and the copy start and length. The constructor stores its arguments, builds the controls
 * and then loads the current values into them. OK writes the values back through the field's
 * setter methods, notifies the listener and sets DialogResult to OK, which closes the dialog. An
 * exception instead shows a message and leaves the dialog open. Cancel closes without writing
 * anything.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;

namespace SylaRio.PropertyDataDialog {
    /// <summary>
    /// ユーザー定義の結合データ (参照元の項目、編集方法、コピー範囲) を設定するウィンドウ
    /// </summary>
    public class JoinDetailDialogDataWindow : Form {
        private Label labelFieldName;
        private ComboBox comboBoxFieldName;
        private Label labelEditType;
        private ComboBox comboBoxEditType;
        private Label labelStart;
        private NumericUpDown numericUpDownStart;
        private Label labelLength;
        private NumericUpDown numericUpDownLength;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>編集する項目</summary>
        private LayoutItemField mField;
        /// <summary>変更通知用のインターフェイス</summary>
        private INotifyPropertyValueChanged mNotify;
        /// <summary>編集する結合の番号</summary>
        private int mIndex;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="field">編集する項目</param>
        /// <param name="notify">変更通知を受けるフォーム</param>
        /// <param name="index">編集する結合の番号</param>
        public JoinDetailDialogDataWindow(LayoutItemField field, INotifyPropertyValueChanged notify, int index) {
            mField = field;
            mNotify = notify;
            mIndex = index;
            // LoadProperty fills these controls, so they must exist first.
            InitializeComponent();
            LoadProperty();
        }

        private void InitializeComponent() {
            this.labelFieldName = new Label();
            this.comboBoxFieldName = new ComboBox();
            this.labelEditType = new Label();
            this.comboBoxEditType = new ComboBox();
            this.labelStart = new Label();
            this.numericUpDownStart = new NumericUpDown();
            this.labelLength = new Label();
            this.numericUpDownLength = new NumericUpDown();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStart)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
            this.SuspendLayout();
            // 
            // labelFieldName
            // 
            this.labelFieldName.Location = new Point(12, 15);
            this.labelFieldName.Name = "labelFieldName";
            this.labelFieldName.Size = new Size(100, 18);
            this.labelFieldName.Text = "labelFieldName";
            // 
            // comboBoxFieldName
            // 
            this.comboBoxFieldName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFieldName.Location = new Point(118, 12);
            this.comboBoxFieldName.Name = "comboBoxFieldName";
            this.comboBoxFieldName.Size = new Size(180, 21);
            this.comboBoxFieldName.TabIndex = 0;
            // 
            // labelEditType
            // 
            this.labelEditType.Location = new Point(12, 45);
            this.labelEditType.Name = "labelEditType";
            this.labelEditType.Size = new Size(100, 18);
            this.labelEditType.Text = "labelEditType";
            // 
            // comboBoxEditType
            // 
            this.comboBoxEditType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxEditType.Location = new Point(118, 42);
            this.comboBoxEditType.Name = "comboBoxEditType";
            this.comboBoxEditType.Size = new Size(180, 21);
            this.comboBoxEditType.TabIndex = 1;
            // 
            // labelStart
            // 
            this.labelStart.Location = new Point(12, 75);
            this.labelStart.Name = "labelStart";
            this.labelStart.Size = new Size(100, 18);
            this.labelStart.Text = "labelStart";
            // 
            // numericUpDownStart
            // 
            this.numericUpDownStart.Location = new Point(118, 72);
            this.numericUpDownStart.Maximum = 9999;
            this.numericUpDownStart.Name = "numericUpDownStart";
            this.numericUpDownStart.Size = new Size(80, 20);
            this.numericUpDownStart.TabIndex = 2;
            // 
            // labelLength
            // 
            this.labelLength.Location = new Point(12, 105);
            this.labelLength.Name = "labelLength";
            this.labelLength.Size = new Size(100, 18);
            this.labelLength.Text = "labelLength";
            // 
            // numericUpDownLength
            // 
            this.numericUpDownLength.Location = new Point(118, 102);
            this.numericUpDownLength.Maximum = 9999;
            this.numericUpDownLength.Name = "numericUpDownLength";
            this.numericUpDownLength.Size = new Size(80, 20);
            this.numericUpDownLength.TabIndex = 3;
            // 
            // buttonOK
            // 
            this.buttonOK.Location = new Point(142, 138);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 4;
            this.buttonOK.Text = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(223, 138);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 5;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // JoinDetailDialogDataWindow
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(310, 173);
            this.Controls.Add(this.labelFieldName);
            this.Controls.Add(this.comboBoxFieldName);
            this.Controls.Add(this.labelEditType);
            this.Controls.Add(this.comboBoxEditType);
            this.Controls.Add(this.labelStart);
            this.Controls.Add(this.numericUpDownStart);
            this.Controls.Add(this.labelLength);
            this.Controls.Add(this.numericUpDownLength);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "JoinDetailDialogDataWindow";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "JoinDetailDialogDataWindow";
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStart)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// 項目の結合データを画面に読み込む
        /// </summary>
        private void LoadProperty() {
            // The blank first entry lets the user choose no source field.
            this.comboBoxFieldName.Items.Add(string.Empty);
            if (mField.LayoutFinder != null) {
                foreach (LayoutItemField field in mField.LayoutFinder.AllFields) {
                    // The field being edited is left out, matched by reference, and a name shared
                    // by several fields is listed only once.
                    if (field != mField && !this.comboBoxFieldName.Items.Contains(field.Name)) {
                        this.comboBoxFieldName.Items.Add(field.Name);
                    }
                }
            }
            string fieldName = mField.JoinFieldName[mIndex] ?? string.Empty;
            // A stored name that matches no listed field is added, so the current value can still
            // be selected and saved unchanged.
            if (!this.comboBoxFieldName.Items.Contains(fieldName)) {
                this.comboBoxFieldName.Items.Add(fieldName);
            }
            this.comboBoxFieldName.SelectedItem = fieldName;

            foreach (EditTypes editType in Enum.GetValues(typeof(EditTypes))) {
                // NonEdit and Input are not offered as choices, as in the property grid.
                if (editType == EditTypes.NonEdit || editType == EditTypes.Input) {
                    continue;
                }
                this.comboBoxEditType.Items.Add(editType);
            }
            // A stored type of NonEdit or Input is not in the list, so nothing gets selected;
            // buttonOK_Click then leaves the stored edit type as it is.
            this.comboBoxEditType.SelectedItem = mField.JoinFieldCopyEditType[mIndex];

            // Setting Value outside 0 to 9999 would throw, so the stored value is clamped first:
            // -3 shows as 0 and 12000 as 9999.
            this.numericUpDownStart.Value = Math.Min(Math.Max(mField.JoinFieldCopyStart[mIndex], 0), (int)this.numericUpDownStart.Maximum);
            this.numericUpDownLength.Value = Math.Min(Math.Max(mField.JoinFieldCopyLength[mIndex], 0), (int)this.numericUpDownLength.Maximum);
        }

        private void buttonOK_Click(object sender, EventArgs e) {
            try {
                // Convert.ToString turns a null selection into an empty string, the same as the
                // blank entry.
                string fieldName = Convert.ToString(this.comboBoxFieldName.SelectedItem);
                if (fieldName != (mField.JoinFieldName[mIndex] ?? string.Empty)) {
                    mField.SetJoinFieldName(mIndex, fieldName, true);
                }
                if (this.comboBoxEditType.SelectedItem is EditTypes) {
                    mField.SetJoinFieldCopyEditType(mIndex, (EditTypes)this.comboBoxEditType.SelectedItem);
                }
                // Start and length are written every time, so a value clamped on load is saved in
                // its clamped form.
                mField.SetJoinFieldCopyStart(mIndex, (int)this.numericUpDownStart.Value);
                mField.SetJoinFieldCopyLength(mIndex, (int)this.numericUpDownLength.Value);
                if (mNotify != null) {
                    mNotify.OnPropertyValueChanged();
                }
                // This runs only after every write has succeeded. If a setter throws, the setters
                // before it have already taken effect.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex) {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
    }
}
