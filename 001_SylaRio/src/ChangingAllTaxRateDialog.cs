/*
 * A dialog that lets the user set the two tax rates of a whole project in one step: the general
 * rate and the reduced rate. On load it reads both rates from the project's layout settings, shows
 * them truncated to whole numbers, and warns about any fraction it dropped. On OK it rounds the
 * entered values, passes them with the progress reporter to the project's ChangeTaxRate, keeps the
 * returned error list for the Errors property and closes with DialogResult.OK. Errors stays null
 * until an OK press succeeds, so callers should read it only after the dialog returns OK. Both the
 * title-bar help button and F1 open the same help topic through ShowHelp.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.ComponentModel;

namespace SylaRio
{
    /// <summary>
    /// 一括消費税率変更ダイアログクラス
    /// </summary>
    public class ChangingAllTaxRateDialog : Form
    {
        #region Construction
        /// <summary>
        /// 一括消費税率変更ダイアログのコンストラクタ
        /// </summary>
        /// <param name="project">プロジェクト情報</param>
        /// <param name="progress">進捗状況の表示</param>
        public ChangingAllTaxRateDialog(DalleTro.Projects.Project project, DalleTro.IProgress progress)
        {
            // Creates and lays out the controls before the project and progress references are
            // stored, so the Load handler later finds both ready.
            InitializeComponent();

            mProject = project;
            mProgress = progress;

            // Null here marks that no rate change has run yet.
            mErrors = null;
        }

        #endregion Construction

        #region Properties
        /// <summary>
        /// エラー情報のプロパティ
        /// </summary>
        /// <value>エラー情報</value>
        public List<DalleTro.Projects.BatchConversionError> Errors
        {
            get
            {
                // Returns null if the user cancelled or the change threw, and the list from
                // ChangeTaxRate otherwise.
                return mErrors;
            }
        }

        #endregion Properties

        #region EventHandler
        /// <summary>
        /// フォームを開いたときの初期化処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">無視</param>
        private void ChangingAllTaxRateDialog_Load(object sender, EventArgs e)
        {
            try
            {
                decimal taxRate = mProject.LayoutSettings.TaxRate;
                // The int cast truncates toward zero, so a stored rate of 8.5 is shown as 8.
                decimal intTaxRate = (int)(taxRate);
                // The NumericUpDown setter throws if the value lies outside the control's range;
                // the catch then shows the message and the reduced rate is left unset.
                numericUpDownTaxRate.Value = intTaxRate;

                // Unequal only when truncation dropped a fraction, e.g. 8 versus 8.5, so
                // whole-number rates raise no warning.
                if (intTaxRate != taxRate)
                {
                    // The stored rate, not the truncated one, is formatted into the warning so the
                    // user sees what was lost.
                    string message =
                        string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                      SylaRio.Language.MessageString.TaxRateTruncatedWarning, taxRate);

                    MessageBox.Show(message,
                                    Properties.Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }

                // The reduced rate goes through the same truncate-and-warn steps as the general
                // rate.
                decimal taxRate2 = mProject.LayoutSettings.TaxRate2;
                decimal intTaxRate2 = (int)(taxRate2);
                numericUpDownTaxRate2.Value = intTaxRate2;

                if (intTaxRate2 != taxRate2)
                {
                    string message =
                        string.Format(System.Globalization.CultureInfo.InvariantCulture,
                                      SylaRio.Language.MessageString.TaxRateTruncatedWarning, taxRate2);

                    MessageBox.Show(message,
                                    Properties.Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OK,
                                    MessageBoxIcon.Warning);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプボタンを押した時の処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">キャンセル情報</param>
        private void ChangingAllTaxRateDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling the event stops Windows Forms from entering its help-cursor mode, so
                // only the dialog's own help is shown.
                e.Cancel = true;

                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// F1ヘルプキーを押した時の処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="hlpevent">ヘルプイベント情報</param>
        private void ChangingAllTaxRateDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps the F1 request from bubbling to the parent
                // control.
                hlpevent.Handled = true;

                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// 数値入力ボックスが入力対象になった時の処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">無視</param>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown control = sender as NumericUpDown;
                if (control != null)
                {
                    // Selecting all the text means the user's first keystroke replaces the old
                    // value instead of being inserted into it.
                    control.Select(0, control.Text.Length);
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// OKボタンを押したときの処理
        /// </summary>
        /// <param name="sender">イベント発生源</param>
        /// <param name="e">無視</param>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            try
            {
                // A long batch change may follow, so the wait cursor is shown until ChangeTaxRate
                // returns or throws.
                Cursor.Current = Cursors.WaitCursor;

                // Rounds to the control's decimal places, with halves going away from zero; with
                // zero places, 7.5 becomes 8 rather than the banker's 8.
                decimal taxRate = Math.Round(numericUpDownTaxRate.Value, numericUpDownTaxRate.DecimalPlaces, MidpointRounding.AwayFromZero);
                decimal taxRate2 = Math.Round(numericUpDownTaxRate2.Value, numericUpDownTaxRate.DecimalPlaces, MidpointRounding.AwayFromZero);

                // プロジェクトを変更する
                mErrors = mProject.ChangeTaxRate(taxRate, taxRate2, mProgress);

                // Setting DialogResult closes the modal dialog; it is reached only when
                // ChangeTaxRate does not throw, so a failure keeps the dialog open with mErrors
                // unchanged.
                DialogResult = DialogResult.OK;

                Cursor.Current = Cursors.Default;
            }
            catch (Exception ex)
            {
                // The cursor is reset here too, because the throw skipped the reset in the try
                // block.
                Cursor.Current = Cursors.Default;

                MessageBox.Show(ex.Message,
                            Properties.Settings.Default.ApplicationTitle,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
            }
        }

        #endregion EventHandler

        #region Methods
        /// <summary>
        /// リソースのクリーンアップ
        /// </summary>
        /// <param name="disposing">マネージド リソースが破棄される場合 true、破棄されない場合は false</param>
        protected override void Dispose(bool disposing)
        {
            // Managed components are released only on an explicit Dispose, not from the finalizer
            // path where disposing is false.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // The base Form still releases its window and child controls either way.
            base.Dispose(disposing);
        }

        /// <summary>
        /// 部品の初期化
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ChangingAllTaxRateDialog));
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.numericUpDownTaxRate = new System.Windows.Forms.NumericUpDown();
            this.labelTaxRateTitle = new System.Windows.Forms.Label();
            this.labelTaxRateUnit = new System.Windows.Forms.Label();
            this.labelTaxRate2Title = new System.Windows.Forms.Label();
            this.numericUpDownTaxRate2 = new System.Windows.Forms.NumericUpDown();
            this.labelTaxRateUnit2 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate2)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // numericUpDownTaxRate
            // 
            resources.ApplyResources(this.numericUpDownTaxRate, "numericUpDownTaxRate");
            this.numericUpDownTaxRate.Name = "numericUpDownTaxRate";
            this.numericUpDownTaxRate.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // labelTaxRateTitle
            // 
            resources.ApplyResources(this.labelTaxRateTitle, "labelTaxRateTitle");
            this.labelTaxRateTitle.Name = "labelTaxRateTitle";
            // 
            // labelTaxRateUnit
            // 
            resources.ApplyResources(this.labelTaxRateUnit, "labelTaxRateUnit");
            this.labelTaxRateUnit.Name = "labelTaxRateUnit";
            // 
            // labelTaxRate2Title
            // 
            resources.ApplyResources(this.labelTaxRate2Title, "labelTaxRate2Title");
            this.labelTaxRate2Title.Name = "labelTaxRate2Title";
            // 
            // numericUpDownTaxRate2
            // 
            resources.ApplyResources(this.numericUpDownTaxRate2, "numericUpDownTaxRate2");
            this.numericUpDownTaxRate2.Name = "numericUpDownTaxRate2";
            // 
            // labelTaxRateUnit2
            // 
            resources.ApplyResources(this.labelTaxRateUnit2, "labelTaxRateUnit2");
            this.labelTaxRateUnit2.Name = "labelTaxRateUnit2";
            // 
            // ChangingAllTaxRateDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.labelTaxRateUnit2);
            this.Controls.Add(this.numericUpDownTaxRate2);
            this.Controls.Add(this.labelTaxRate2Title);
            this.Controls.Add(this.labelTaxRateUnit);
            this.Controls.Add(this.labelTaxRateTitle);
            this.Controls.Add(this.numericUpDownTaxRate);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.labelDescription);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ChangingAllTaxRateDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ChangingAllTaxRateDialog_HelpButtonClicked);
            this.Load += new System.EventHandler(this.ChangingAllTaxRateDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ChangingAllTaxRateDialog_HelpRequested);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        /// <summary>
        /// ヘルプを表示する
        /// </summary>
        private void ShowHelp()
        {
            // ヘルプ情報の表示
            DalleTro.Help.HelpInfo.ShowHelp("ChangingAllTaxRateDialog");
        }

        #endregion Methods

        #region Private member variables
        /// <summary>コンポーネント</summary>
        private System.ComponentModel.IContainer components;

        /// <summary>キャンセルボタン</summary>
        private System.Windows.Forms.Button buttonCancel;

        /// <summary>OKボタン</summary>
        private System.Windows.Forms.Button buttonOK;

        /// <summary>説明ラベル</summary>
        private System.Windows.Forms.Label labelDescription;

        /// <summary>一般消費税率入力ボックス</summary>
        private System.Windows.Forms.NumericUpDown numericUpDownTaxRate;

        /// <summary>一般消費税率タイトルラベル</summary>
        private System.Windows.Forms.Label labelTaxRateTitle;

        /// <summary>一般消費税率単位ラベル</summary>
        private System.Windows.Forms.Label labelTaxRateUnit;

        /// <summary>軽減税率タイトルラベル</summary>
        private System.Windows.Forms.Label labelTaxRate2Title;

        /// <summary>軽減税率値入力ボックス</summary>
        private System.Windows.Forms.NumericUpDown numericUpDownTaxRate2;

        /// <summary>軽減税率単位ラベル</summary>
        private System.Windows.Forms.Label labelTaxRateUnit2;

        /// <summary>プロジェクト情報</summary>
        private DalleTro.Projects.Project mProject;

        /// <summary>進捗ダイアログ</summary>
        private DalleTro.IProgress mProgress;

        /// <summary>エラー情報</summary>
        private List<DalleTro.Projects.BatchConversionError> mErrors;

        #endregion Private member variables
    }
}
