/*
 * Shows a fixed-size modal dialog whose two radio buttons choose whether real-time printing is
 * turned on or off for every layout of the project. On OK, it applies the choice through
 * Project.ChangeRealTimePrinting, passing the progress reporter given at construction, and keeps
 * the returned per-layout failures in Errors. If the call throws, the message is shown and the
 * dialog stays open. Cancel closes it through the button's DialogResult without touching the
 * project.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 一括リアルタイム印字変更ダイアログクラス。プロジェクトのすべてのレイアウトのリアルタイム印字を有効または無効にします。
    /// </summary>
    public class ChangingAllRealTimePrintingDialog : Form
    {
        #region フィールド
        private readonly Project mProject;
        private readonly IProgress mProgress;
        private List<BatchConversionError> mErrors;

        private RadioButton radioButtonEnabled;
        private RadioButton radioButtonDisabled;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// 一括リアルタイム印字変更ダイアログのコンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="progress">進捗状況の表示</param>
        public ChangingAllRealTimePrintingDialog(Project project, IProgress progress)
        {
            this.InitializeComponent();
            this.Text = Strings.RealTimePrintingChangeTitle;
            this.mProject = project;
            this.mProgress = progress;
        }

        /// <summary>
        /// 変更できなかったレイアウトの情報 (OK で閉じるまでは null)
        /// </summary>
        public List<BatchConversionError> Errors
        {
            get { return this.mErrors; }
        }

        /// <summary>
        /// 選ばれた値 (リアルタイム印字を有効にするなら true)
        /// </summary>
        public bool ChangingValue
        {
            // The two radio buttons share one container, so they exclude each other, and false
            // here means the Disabled button is checked.
            get { return this.radioButtonEnabled.Checked; }
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                Cursor.Current = Cursors.WaitCursor;
                this.mErrors = this.mProject.ChangeRealTimePrinting(this.ChangingValue, this.mProgress);
                // buttonOK has no DialogResult of its own, so the dialog closes only when this
                // line is reached after the change succeeds.
                this.DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                Cursor.Current = Cursors.Default;
            }
        }

        private void InitializeComponent()
        {
            this.radioButtonEnabled = new RadioButton();
            this.radioButtonDisabled = new RadioButton();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.radioButtonEnabled.AutoSize = true;
            this.radioButtonEnabled.Checked = true;
            this.radioButtonEnabled.Location = new Point(16, 16);
            this.radioButtonEnabled.Name = "radioButtonEnabled";
            this.radioButtonEnabled.TabIndex = 0;
            this.radioButtonEnabled.TabStop = true;
            this.radioButtonEnabled.Text = "radioButtonEnabled";
            this.radioButtonDisabled.AutoSize = true;
            this.radioButtonDisabled.Location = new Point(16, 42);
            this.radioButtonDisabled.Name = "radioButtonDisabled";
            this.radioButtonDisabled.TabIndex = 1;
            this.radioButtonDisabled.Text = "radioButtonDisabled";
            this.buttonOK.Location = new Point(112, 80);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = Strings.ButtonOk;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(208, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(310, 117);
            this.Controls.AddRange(new Control[] { this.radioButtonEnabled, this.radioButtonDisabled, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangingAllRealTimePrintingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
