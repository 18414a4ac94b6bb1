/*
 * Dialog that edits the escape string of a single LayoutItemCommandField, which is handed to the
 * DetailForm base together with a change-notification object. LoadProperty copies the command's
 * state into the text box while mDataLoading is set, so that programmatic changes are not written
 * back. When the user leaves the box, Validating writes the text into the command and calls
 * OnPropertyValueChanged. If the command rejects the text, focus stays in the box and the user can
 * retype or revert. The help button and F1 both route to ShowHelp with the dialog's help key.
 */
using System;
using System.Windows.Forms;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// CommandDataプロパティを設定するダイアログ
    /// </summary>
    public class CommandDataDetailDialog : DetailForm
    {
        #region 初期化コード

        /// <summary>
        /// 必要なデザイナー変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private System.Windows.Forms.GroupBox groupBoxDataDetail;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.TextBox textBoxEscapeString;
        private System.Windows.Forms.Label labelEscapeString;
        private System.Windows.Forms.Label labelDescription;

        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommandDataDetailDialog));
            this.groupBoxDataDetail = new System.Windows.Forms.GroupBox();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxEscapeString = new System.Windows.Forms.TextBox();
            this.labelEscapeString = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxDataDetail.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxDataDetail
            // 
            resources.ApplyResources(this.groupBoxDataDetail, "groupBoxDataDetail");
            this.groupBoxDataDetail.Controls.Add(this.labelDescription);
            this.groupBoxDataDetail.Controls.Add(this.textBoxEscapeString);
            this.groupBoxDataDetail.Controls.Add(this.labelEscapeString);
            this.groupBoxDataDetail.Name = "groupBoxDataDetail";
            this.groupBoxDataDetail.TabStop = false;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // textBoxEscapeString
            // 
            resources.ApplyResources(this.textBoxEscapeString, "textBoxEscapeString");
            this.textBoxEscapeString.Name = "textBoxEscapeString";
            this.textBoxEscapeString.Enter += new System.EventHandler(this.TextBox_Enter);
            this.textBoxEscapeString.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxEscapeString_Validating);
            // 
            // labelEscapeString
            // 
            resources.ApplyResources(this.labelEscapeString, "labelEscapeString");
            this.labelEscapeString.Name = "labelEscapeString";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxDataDetail);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommandDataDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.CommandDataDetailDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.CommandDataDetailDialog_HelpRequested);
            this.groupBoxDataDetail.ResumeLayout(false);
            this.groupBoxDataDetail.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }



        #endregion

        #endregion

        /// <summary>
        /// True only while LoadProperty is filling controls; Validating checks it to skip
        /// write-back during loading.
        /// </summary>
        private bool mDataLoading;

        public CommandDataDetailDialog(DalleTro.Elements.LayoutItemCommandField command,
            INotifyPropertyValueChanged notify)
            : base(command, notify)
        {
            // Controls must exist before LoadProperty touches textBoxEscapeString, so this call
            // comes first.
            InitializeComponent();

            mDataLoading = false;
            // Taken after InitializeComponent applies the resource size, so the user cannot shrink
            // the dialog below its designed size.
            this.MinimumSize = this.Size;
            LoadProperty();
        }

        private void CommandDataDetailDialog_HelpButtonClicked(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the default context-help pointer mode, so a click on the help
                // button opens help directly.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void CommandDataDetailDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request handled keeps F1 from also bubbling up to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                TextBox textBox = sender as TextBox;
                // The handler may be shared by other text boxes; a non-TextBox sender is ignored.
                if (textBox != null)
                {
                    // Selecting all on entry lets typing replace the whole value at once.
                    textBox.SelectAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void textBoxEscapeString_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                // A CurrentObject of another type, or null, leaves the text unapplied and lets
                // focus move on.
                DalleTro.Elements.LayoutItemCommandField command = this.CurrentObject as DalleTro.Elements.LayoutItemCommandField;
                if (command == null)
                {
                    return;
                }

                try
                {
                    string temp = command.EscapeString;
                    // The command's setter may throw for text it does not accept; the notification
                    // below runs only after a successful assignment.
                    command.EscapeString = textBoxEscapeString.Text;
                    OnPropertyValueChanged();
                }
                catch (Exception ex)
                {
                    // Cancelling validation keeps focus in the text box until the text is accepted
                    // or reverted.
                    e.Cancel = true;
                    DialogResult result = MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                                    MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    // OK leaves the rejected text in place for editing; Cancel restores whatever
                    // value the command still reports.
                    if (result == DialogResult.Cancel)
                    {
                        textBoxEscapeString.Text = command.EscapeString;
                    }
                    // Selects the text in both cases so the user can immediately retype.
                    textBoxEscapeString.SelectAll();
                }
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                this.Close();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// プロパティのデータを画面に反映します。
        /// </summary>
        public override void LoadProperty()
        {
            // Set before the text is assigned, since changing Text from code could otherwise lead
            // to a write-back through Validating.
            mDataLoading = true;

            try
            {
                DalleTro.Elements.LayoutItemCommandField command = this.CurrentObject as DalleTro.Elements.LayoutItemCommandField;
                if (command != null)
                {
                    // The command decides whether its escape string may be edited at all.
                    textBoxEscapeString.Enabled = command.IsEnabledEscapeString;
                    textBoxEscapeString.Text = command.EscapeString;
                }
                else
                {
                    // With no command the box is only disabled; its existing text is left as it
                    // was.
                    textBoxEscapeString.Enabled = false;
                }
            }
            finally
            {
                // Reset in finally so that an exception while loading cannot leave write-back
                // disabled.
                mDataLoading = false;
            }
        }
        private void ShowHelp()
        {
            // The string is the help topic key for this dialog.
            DalleTro.Help.HelpInfo.ShowHelp("CommandDataDetailDialog");
        }
    }
}
