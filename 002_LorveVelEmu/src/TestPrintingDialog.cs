using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading;
using System.Windows.Forms;
using DalleTro.CommandBuilder;
using DalleTro.Projects;
using LorveVelEmu.Language;
using LorveVelEmu.Properties;

namespace LorveVelEmu
{
    /// <summary>
    /// Runs a TestPrinting on a worker thread and shows its progress. The Cancel button asks it to
    /// stop after the current label. The dialog closes with OK when the run completed, otherwise
    /// with Cancel.
    /// </summary>
    public partial class TestPrintingDialog : Form
    {
        TestPrinting mTestPrinting;
        Thread mThread;
        int mTotalCount;

        public TestPrintingDialog(ProjectLayout projectLayout, string printerName)
        {
            InitializeComponent();

            Text = Settings.Default.ApplicationTitle;
            mTestPrinting = new TestPrinting(this, projectLayout, printerName);
            // Counted before the run starts, because counting swaps the layout reference.
            mTotalCount = mTestPrinting.TotalCount;
            progressBarPages.Maximum = Math.Max(mTotalCount, 1);
        }

        /// <summary>
        /// The command output errors of the run.
        /// </summary>
        public List<CommandOutputException> CommandOutputExceptions
        {
            get { return mTestPrinting.CommandOutputExceptions; }
        }

        void TestPrintingDialog_Shown(object sender, EventArgs e)
        {
            mThread = new Thread(mTestPrinting.Run);
            mThread.IsBackground = true;
            mThread.Start();
            timerStatus.Start();
        }

        void timerStatus_Tick(object sender, EventArgs e)
        {
            TestPrinting.Statuses status = mTestPrinting.Status;
            int completed = mTestPrinting.CompletedCount;
            switch (status)
            {
                case TestPrinting.Statuses.Printing:
                    labelStatus.Text = Strings.DumpPrinting;
                    break;
                case TestPrinting.Statuses.Canceling:
                    labelStatus.Text = Strings.DumpCanceling;
                    break;
                default:
                    labelStatus.Text = Strings.TestPrintBuilding;
                    break;
            }
            labelPages.Text = string.Format(CultureInfo.InvariantCulture, "{0} / {1} {2}", completed, mTotalCount, Strings.PrintPages);
            progressBarPages.Value = Math.Min(completed, progressBarPages.Maximum);

            // A run that ended without completing (cancelled, or stopped by an error that Run
            // has shown) closes as cancelled.
            if (!mThread.IsAlive)
            {
                timerStatus.Stop();
                DialogResult = (mTestPrinting.Status == TestPrinting.Statuses.Completed) ? DialogResult.OK : DialogResult.Cancel;
            }
        }

        void buttonCancel_Click(object sender, EventArgs e)
        {
            mTestPrinting.SetCancel();
            buttonCancel.Enabled = false;
        }

        void TestPrintingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The dialog stays open until the worker has stopped.
            if (mThread != null && mThread.IsAlive)
            {
                mTestPrinting.SetCancel();
                e.Cancel = true;
            }
        }
    }
}
