/*
 * Lets the user enter item names and lengths and, on OK, registers them as a user barcode format.
 * CreateFormat builds the format: each row needs a name and a positive length, at least one row is
 * required, and the total length must not exceed the barcode's LengthMax. The OK handler rejects a
 * format equal to one already saved, adds the new one to the wizard info in application settings
 * and exposes it through RegisteredFormat. Closing any other way after entering rows asks for
 * confirmation first.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.PrinterInfos;

namespace SylaRio.BarcodeWizard
{
    /// <summary>
    /// バーコードウィザードで使うフォーマットをユーザーが登録するダイアログです。
    /// </summary>
    public class FormatRegistrationDialog : Form
    {
        private DataGridView dataGridViewItems;
        private DataGridViewTextBoxColumn columnName;
        private DataGridViewTextBoxColumn columnLength;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// 登録対象のバーコード
        /// </summary>
        private LayoutItemBarcode mBarcode;

        /// <summary>
        /// 新しいインスタンスを初期化します。
        /// </summary>
        /// <param name="barcode">登録するフォーマットを使うバーコード</param>
        public FormatRegistrationDialog(LayoutItemBarcode barcode)
        {
            mBarcode = barcode;
            InitializeComponent();
        }

        /// <summary>
        /// 登録したフォーマット ([OK] で閉じたときのみ)
        /// </summary>
        public PrinterBarcodeFormatInfo RegisteredFormat { get; private set; }

        private void InitializeComponent()
        {
            this.dataGridViewItems = new DataGridView();
            this.columnName = new DataGridViewTextBoxColumn();
            this.columnLength = new DataGridViewTextBoxColumn();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewItems
            // 
            this.dataGridViewItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewItems.Columns.AddRange(new DataGridViewColumn[] { this.columnName, this.columnLength });
            this.dataGridViewItems.Location = new Point(8, 8);
            this.dataGridViewItems.Name = "dataGridViewItems";
            this.dataGridViewItems.Size = new Size(336, 200);
            this.dataGridViewItems.TabIndex = 0;
            // 
            // columnName
            // 
            this.columnName.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
            this.columnName.HeaderText = "columnName";
            this.columnName.Name = "columnName";
            // 
            // columnLength
            // 
            this.columnLength.HeaderText = "columnLength";
            this.columnLength.Name = "columnLength";
            this.columnLength.ValueType = typeof(int);
            // 
            // buttonOK
            // 
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.Location = new Point(188, 216);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(269, 216);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // FormatRegistrationDialog
            // 
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(352, 247);
            this.Controls.Add(this.dataGridViewItems);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormatRegistrationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "FormatRegistrationDialog";
            this.FormClosing += new FormClosingEventHandler(this.FormatRegistrationDialog_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewItems)).EndInit();
            this.ResumeLayout(false);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // Commits the cell being edited so CreateFormat reads its latest value.
                this.dataGridViewItems.EndEdit();
                PrinterBarcodeFormatInfo format = CreateFormat();

                // With no saved wizard info yet, a new, empty one is started.
                PrinterBarcodeWizardInfo userSetting = Properties.Settings.Default.BarcodeWizardInfo ?? new PrinterBarcodeWizardInfo();
                foreach (PrinterBarcodeFormatInfo registered in userSetting.FormatList)
                {
                    // Duplicates are decided by the format type's Equals.
                    if (registered.Equals(format))
                    {
                        throw new InvalidOperationException(Language.MessageString.BarcodeWizardTheSampFormatExist);
                    }
                }
                userSetting.FormatList.Add(format);
                // 設定のプロパティに代入し直して、変更を記録させる
                Properties.Settings.Default.BarcodeWizardInfo = userSetting;
                this.RegisteredFormat = format;
                // Setting DialogResult closes the modal dialog; FormClosing then sees OK and does
                // not ask.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                // Validation and the duplicate check both come before the settings are touched, so
                // on any exception nothing is added and the dialog stays open.
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        private void FormatRegistrationDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // 入力途中のフォーマットを捨ててよいか確認する
            if (this.DialogResult != DialogResult.OK && this.dataGridViewItems.Rows.Count > 1)
            {
                // The grid keeps an empty new-row placeholder at the end, so a count above 1 means
                // at least one row was entered.
                DialogResult result = MessageBox.Show(Language.Strings.MessageBarcodeWizardCancelRegisterFormat, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                // Answering No cancels the close and leaves the entries in place.
                e.Cancel = (result != DialogResult.Yes);
            }
        }

        /// <summary>
        /// 一覧の入力からフォーマットを作成します。
        /// </summary>
        private PrinterBarcodeFormatInfo CreateFormat()
        {
            var items = new List<PrinterBarcodeFormatItemInfo>();
            int totalLength = 0;
            foreach (DataGridViewRow row in this.dataGridViewItems.Rows)
            {
                // Skips the empty placeholder row the grid shows for adding entries.
                if (row.IsNewRow)
                {
                    continue;
                }
                string name = Convert.ToString(row.Cells[this.columnName.Index].Value, CultureInfo.CurrentCulture);
                if (string.IsNullOrEmpty(name))
                {
                    throw new InvalidOperationException(Language.ErrorMessage.BarcodeWizardNoItemName);
                }
                int length;
                // TryParse fails on an empty or non-numeric cell, and zero or negative lengths are
                // refused as well: "5" passes, while "0" and "abc" raise the same error.
                if (!int.TryParse(Convert.ToString(row.Cells[this.columnLength.Index].Value, CultureInfo.CurrentCulture), out length) || length <= 0)
                {
                    throw new InvalidOperationException(Language.ErrorMessage.BarcodeWizardNoLength);
                }
                totalLength += length;
                var item = new PrinterBarcodeFormatItemInfo();
                item.ItemType = BarcodeFormatItemTypes.Input;
                item.Name = name;
                item.Length = length;
                items.Add(item);
            }
            // A grid with no entered rows reuses the missing-name message.
            if (items.Count == 0)
            {
                throw new InvalidOperationException(Language.ErrorMessage.BarcodeWizardNoItemName);
            }
            // For example, lengths 4 and 6 give 10, which is refused when LengthMax is 8.
            if (totalLength > mBarcode.LengthMax)
            {
                throw new InvalidOperationException(Language.ErrorMessage.BarcodeWizardFormatTotalLengthError);
            }
            var format = new PrinterBarcodeFormatInfo();
            // Every item created above is of type Input, taking its value from user input.
            format.EntryType = EntryTypes.User;
            format.BarcodeType = mBarcode.BarcodeType;
            format.FormatItemArray = items.ToArray();
            return format;
        }
    }
}
