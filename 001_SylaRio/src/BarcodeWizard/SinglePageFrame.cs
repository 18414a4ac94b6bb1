/*
 * Shows one page control in a fixed-size dialog, placed above a Close button that also works as
 * the dialog's Cancel button. The constructor places the page at the top-left corner and sizes it
 * to fill the space above the button. On load, a page that implements IWizardPage supplies the
 * window title, and the page gets focus. Before the dialog closes, such a page is asked through
 * OnWizardPageNext(true), and it can keep the dialog open. The help button and help requests both
 * open help keyed on the page's type name, and any error is shown in a message box.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace SylaRio.BarcodeWizard
{
    public class SinglePageFrame : SylaRio.PropertyDataDialog.DetailForm
    {
        private IContainer components;
        private Button buttonClose;
        private ContainerControl mPage;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SinglePageFrame));
            this.buttonClose = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonClose;
            this.Controls.Add(this.buttonClose);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SinglePageFrame";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.SinglePageFrame_Load);
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SinglePageFrame_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SinglePageFrame_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SinglePageFrame_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        public SinglePageFrame(ContainerControl page, object currentObject, PropertyDataDialog.INotifyPropertyValueChanged notify)
            :base(currentObject,notify)
        {
            // This must run first, because the page size below uses ClientSize and the button
            // position that it loads from resources.
            InitializeComponent();
            // Setting controls.
            mPage = page;
            page.Location = new Point(0, 0);
            // For example, a button at Y 200 with a top margin of 3 gives a page 197 high, which
            // ends just above the button's margin.
            page.Size = new Size(this.ClientSize.Width, buttonClose.Location.Y - buttonClose.Margin.Top);
            Controls.Add(page);
        }

        #region Event handling of form

        private void SinglePageFrame_Load(object sender, EventArgs e)
        {
            try
            {
                // Title setting of the frame.
                Text = mPage is IWizardPage ? ((IWizardPage)mPage).Title : string.Empty;
                mPage.Select();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Processing when the form is closing.
        /// </summary>
        private void SinglePageFrame_FormClosing(object sender, FormClosingEventArgs e)
        {
            try
            {
                // A page that is not an IWizardPage closes with no check.
                if (mPage is IWizardPage)
                {
                    // Call closing process of the small page.
                    if (!((IWizardPage)mPage).OnWizardPageNext(true))
                    {
                        // A false result from the page keeps the dialog open.
                        e.Cancel = true;
                        return;
                    }
                }
            }
            catch (Exception ex)
            {
                // A failing page check also blocks closing, so the dialog does not close after an
                // error.
                e.Cancel = true;
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Processing when the help button of frame is clicked.
        /// </summary>
        private void SinglePageFrame_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling stops the default help-button handling, so only ShowHelp runs.
                e.Cancel = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Processing when help is requested to the dialog.
        /// </summary>
        private void SinglePageFrame_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the event handled keeps it from passing to parent controls.
                hlpevent.Handled = true;
                ShowHelp();
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }



        #endregion

        /// <summary>
        /// The help topic is the page class name, or an empty string when there is no page.
        /// </summary>
        private void ShowHelp()
        {
            // Display help - small page.
            DalleTro.Help.HelpInfo.ShowHelp(mPage == null ? string.Empty : mPage.GetType().Name);
        }
    }
}
