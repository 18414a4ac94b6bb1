using System;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Files;

namespace SylaRio
{
    /// <summary>
    /// 取り込むときに既存のデータをどう扱うか (削除して置き換えるか、更新・追加するか) を選ぶダイアログ
    /// </summary>
    public class ImportExistingDataHandlingDialog : Form
    {
        /// <summary>
        /// ダイアログを使う画面
        /// </summary>
        public enum UsageTypes
        {
            /// <summary>
            /// プリセット データ
            /// </summary>
            PresetData,

            /// <summary>
            /// プリセット テーブル
            /// </summary>
            PresetTable,

            /// <summary>
            /// プリセット テーブルの定義
            /// </summary>
            PresetDifinition,

            /// <summary>
            /// 文字列テーブル
            /// </summary>
            StringTable,

            /// <summary>
            /// 転送プロファイル
            /// </summary>
            ProFile,
        }

        private Label labelDescription;
        private RadioButton radioButtonRemove;
        private RadioButton radioButtonUpdate;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="usage">ダイアログを使う画面</param>
        public ImportExistingDataHandlingDialog(UsageTypes usage)
        {
            this.InitializeComponent();
            this.Name = "ImportExistingDataHandlingDialog" + usage;
            this.Text = this.Name;
        }

        /// <summary>
        /// 既存のデータの扱い
        /// </summary>
        public ExistingDataHandlingType ExistingDataHandling
        {
            get { return this.radioButtonRemove.Checked ? ExistingDataHandlingType.Remove : ExistingDataHandlingType.Update; }
            set
            {
                this.radioButtonRemove.Checked = (value == ExistingDataHandlingType.Remove);
                this.radioButtonUpdate.Checked = (value != ExistingDataHandlingType.Remove);
            }
        }

        private void InitializeComponent()
        {
            this.labelDescription = new Label();
            this.radioButtonRemove = new RadioButton();
            this.radioButtonUpdate = new RadioButton();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelDescription.AutoSize = true;
            this.labelDescription.Location = new Point(12, 12);
            this.labelDescription.Name = "labelDescription";
            this.labelDescription.Text = "labelDescription";
            this.radioButtonRemove.AutoSize = true;
            this.radioButtonRemove.Checked = true;
            this.radioButtonRemove.Location = new Point(16, 40);
            this.radioButtonRemove.Name = "radioButtonRemove";
            this.radioButtonRemove.TabIndex = 0;
            this.radioButtonRemove.TabStop = true;
            this.radioButtonRemove.Text = "radioButtonRemove";
            this.radioButtonUpdate.AutoSize = true;
            this.radioButtonUpdate.Location = new Point(16, 66);
            this.radioButtonUpdate.Name = "radioButtonUpdate";
            this.radioButtonUpdate.TabIndex = 1;
            this.radioButtonUpdate.Text = "radioButtonUpdate";
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(152, 104);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(248, 104);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "buttonCancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(350, 141);
            this.Controls.AddRange(new Control[] { this.labelDescription, this.radioButtonRemove, this.radioButtonUpdate, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportExistingDataHandlingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
