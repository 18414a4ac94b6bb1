/*
 * Lets the user choose between two import sources with a pair of radio buttons, in a fixed-size
 * modal dialog that centres on its parent. The caller can preset ImportSource, then reads it back
 * after ShowDialog returns OK or Cancel.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio
{
    /// <summary>
    /// 取り込み元 (ファイルか SD カードか) を選ぶダイアログ
    /// </summary>
    public class ImportSourceDialog : Form
    {
        /// <summary>
        /// 取り込み元の種類
        /// </summary>
        public enum ImportSourceTypes
        {
            /// <summary>
            /// ファイル
            /// </summary>
            File,

            /// <summary>
            /// SD カード (プリンタから書き出したデータ)
            /// </summary>
            SDCard,
        }

        private RadioButton radioButtonFile;
        private RadioButton radioButtonSDCard;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        public ImportSourceDialog()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// 選ばれた取り込み元
        /// </summary>
        public ImportSourceTypes ImportSource
        {
            // Only the SD card button is tested, so any other state reads as File, including one
            // where both buttons are unchecked.
            get { return this.radioButtonSDCard.Checked ? ImportSourceTypes.SDCard : ImportSourceTypes.File; }
            set
            {
                this.radioButtonFile.Checked = (value == ImportSourceTypes.File);
                this.radioButtonSDCard.Checked = (value == ImportSourceTypes.SDCard);
            }
        }

        private void InitializeComponent()
        {
            this.radioButtonFile = new RadioButton();
            this.radioButtonSDCard = new RadioButton();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.radioButtonFile.AutoSize = true;
            this.radioButtonFile.Checked = true;
            this.radioButtonFile.Location = new Point(16, 16);
            this.radioButtonFile.Name = "radioButtonFile";
            this.radioButtonFile.TabIndex = 0;
            this.radioButtonFile.TabStop = true;
            this.radioButtonFile.Text = "radioButtonFile";
            this.radioButtonSDCard.AutoSize = true;
            this.radioButtonSDCard.Location = new Point(16, 42);
            this.radioButtonSDCard.Name = "radioButtonSDCard";
            this.radioButtonSDCard.TabIndex = 1;
            this.radioButtonSDCard.Text = "radioButtonSDCard";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(112, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(208, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "buttonCancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(310, 117);
            this.Controls.AddRange(new Control[] { this.radioButtonFile, this.radioButtonSDCard, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportSourceDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Text = "ImportSourceDialog";
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
