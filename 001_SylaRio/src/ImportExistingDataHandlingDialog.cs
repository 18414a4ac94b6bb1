/*
 * Maps the user's choice between two radio buttons (replace existing data, or keep it and update
 * or add) to an ExistingDataHandlingType, and the mapping depends on the screen the dialog was
 * created for. The getter and the setter both go through the two static lookups, GetRemoveValue
 * and GetUpdateValue. ImportSettingsDialog calls the same lookups, so a value the user chooses
 * means the same thing in both dialogs. OK and Cancel close the modal dialog through their
 * DialogResult values, without a click handler.
 */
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

        /// <summary>
        /// Fixed at construction; it selects which pair of enum values the getter returns and the
        /// setter compares against.
        /// </summary>
        private readonly UsageTypes mUsage;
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
            // InitializeComponent sets Name to the bare class name, so Name must be overwritten
            // after it runs, not before.
            this.InitializeComponent();
            this.mUsage = usage;
            // For example, StringTable gives the name and title
            // "ImportExistingDataHandlingDialogStringTable".
            this.Name = "ImportExistingDataHandlingDialog" + usage;
            this.Text = this.Name;
        }

        /// <summary>
        /// 既存のデータの扱い (画面ごとに、その呼び出し元が調べる値)
        /// </summary>
        public ExistingDataHandlingType ExistingDataHandling
        {
            // Example: for PresetTable with the update button checked, the getter returns Add.
            get { return this.radioButtonRemove.Checked ? GetRemoveValue(this.mUsage) : GetUpdateValue(this.mUsage); }
            set
            {
                // Any value other than the screen's update value chooses the replacing button.
                this.radioButtonUpdate.Checked = (value == GetUpdateValue(this.mUsage));
                // Both buttons are set explicitly, so exactly one of them ends up checked whatever
                // value was passed.
                this.radioButtonRemove.Checked = !this.radioButtonUpdate.Checked;
            }
        }

        /// <summary>
        /// 既存のデータを削除して置き換えるときの値: プリセット データは Update、プリセット
        /// テーブルは Replace、転送プロファイルは None、ほかは Remove
        /// </summary>
        internal static ExistingDataHandlingType GetRemoveValue(UsageTypes usage)
        {
            // The same enum value can mean opposite choices on different screens. Update sent to
            // the setter checks the update button for StringTable, but for PresetData it checks
            // the replacing button, because PresetData's update value is Higher.
            switch (usage)
            {
                case UsageTypes.PresetData:
                    return ExistingDataHandlingType.Update;
                case UsageTypes.PresetTable:
                    return ExistingDataHandlingType.Replace;
                case UsageTypes.ProFile:
                    return ExistingDataHandlingType.None;
                default:
                    return ExistingDataHandlingType.Remove;
            }
        }

        /// <summary>
        /// 既存のデータを残して更新・追加するときの値: プリセット データは Higher、プリセット
        /// テーブルは Add、ほかは Update
        /// </summary>
        internal static ExistingDataHandlingType GetUpdateValue(UsageTypes usage)
        {
            // ProFile falls through to the default, so its pair is None and Update.
            switch (usage)
            {
                case UsageTypes.PresetData:
                    return ExistingDataHandlingType.Higher;
                case UsageTypes.PresetTable:
                    return ExistingDataHandlingType.Add;
                default:
                    return ExistingDataHandlingType.Update;
            }
        }

        /// <summary>
        /// Remove starts checked, so the getter returns the remove value until the setter runs.
        /// AcceptButton and CancelButton bind Enter and Esc to OK and Cancel.
        /// </summary>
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
