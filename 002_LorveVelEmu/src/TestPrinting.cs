/*
 * Runs a test print of a project layout on a named printer and tracks its progress and
 * cancellation. Run builds printer commands for an optional head label, the print quantity
 * (multiplied by the set count when set printing is on) and an optional tail label, then sends all
 * of them to the printer as one job. Status, completed count and the cancel flag sit behind one
 * lock, so another thread can poll them and call SetCancel while Run is working. A cancel that
 * comes after labels were counted also removes the queued jobs, and build errors are collected
 * into CommandOutputExceptions.
 */
using System.Globalization;
using System;
using System.Collections.Generic;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Projects;
using LorveVelEmu.Properties;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace LorveVelEmu
{
    class TestPrinting
    {
        /// <summary>
        /// Run goes Building, then Printing (set inside PrintLayout), then Completed, or through
        /// Canceling (only when labels were already counted) to Canceled; Waiting is set only by
        /// the constructor.
        /// </summary>
        public enum Statuses
        {
            Waiting,
            Building,
            Printing,
            Completed,
            Canceling,
            Canceled,
        }

        /// <summary>
        /// Guards the status, count and cancel fields, and is also held for the whole layout swap
        /// in TotalCount.
        /// </summary>
        private object mLockObject;
        private Control mOwner;
        private ProjectLayout mProjectLayout;
        private PrinterDriver mPrinterDriver;
        private int mCompletedCount;
        private Statuses mStatus;
        private bool mCanceled;
        /// <summary>
        /// Replaced by a new list at the start of each Run, so a list fetched earlier no longer
        /// receives errors.
        /// </summary>
        private List<CommandOutputException> mCommandOutputExceptions;

        #region Constructor
        public TestPrinting(Control owner, ProjectLayout projectLayout, string printerName)
        {
            mLockObject = new object();
            mOwner = owner;
            mProjectLayout = projectLayout;
            mPrinterDriver = new PrinterDriver(printerName);
            mStatus = Statuses.Waiting;
            mCommandOutputExceptions = new List<CommandOutputException>();
        }
        #endregion

        #region Property
        /// <summary>
        /// Expected label count, read from the same settings PrintLayout uses: one for a head
        /// label, the quantity (times SetPrintCount under set printing), and one for a tail label.
        /// For example, head and tail on, quantity 2 and SetPrintCount 3 give 1 + 6 + 1 = 8.
        /// </summary>
        public int TotalCount
        {
            get
            {
                int count = 0;
                lock (mLockObject)
                {
                    Layout layoutOriginal = mProjectLayout.LayoutReference;
                    try
                    {
                        Layout layout = mProjectLayout.LayoutObjectForPreview;
                        // When the preview object is the reference layout itself, a clone is
                        // installed as the reference so the count is read from a copy.
                        if (layout == layoutOriginal)
                        {
                            layout = (Layout)layoutOriginal.Clone();
                            mProjectLayout.LayoutReference = layout;
                        }
                        if (layout != null)
                        {
                            // Non-numeric quantity text makes int.Parse throw out of this getter;
                            // the finally block still restores the reference.
                            int quantity = int.Parse(layout.ItemPrintQuantity.Text, CultureInfo.InvariantCulture);
                            if (layout.Settings.IsHeadLabel)
                            {
                                count++;
                            }
                            if (layout.Settings.IsSetPrint)
                            {
                                count += quantity * layout.Settings.SetPrintCount;
                            }
                            else
                            {
                                count += quantity;
                            }
                            if (layout.Settings.IsTailLabel)
                            {
                                count++;
                            }
                        }
                    }
                    finally
                    {
                        // Puts back the layout reference whether or not the count succeeded, so
                        // the swap above never leaks out of this getter.
                        mProjectLayout.LayoutReference = layoutOriginal;
                    }
                }
                return count;
            }
        }

        /// <summary>
        /// PrintLayout adds one per successful build, including the build during which a cancel
        /// request is first seen.
        /// </summary>
        public int CompletedCount
        {
            get
            {
                int count;
                lock (mLockObject)
                {
                    count = mCompletedCount;
                }
                return count;
            }
            protected set
            {
                lock (mLockObject)
                {
                    mCompletedCount = value;
                }
            }
        }

        public Statuses Status
        {
            get
            {
                Statuses status;
                lock (mLockObject)
                {
                    status = mStatus;
                }
                return status;
            }
            protected set
            {
                lock (mLockObject)
                {
                    mStatus = value;
                }
            }
        }

        /// <summary>
        /// Set by SetCancel and checked after each successful build and again just before sending.
        /// </summary>
        public bool Canceled
        {
            get
            {
                bool status;
                lock (mLockObject)
                {
                    status = mCanceled;
                }
                return status;
            }
            protected set
            {
                lock (mLockObject)
                {
                    mCanceled = value;
                }
            }
        }

        #region Command output exceptions

        /// <summary>
        /// Get a list of command output error
        /// </summary>
        public List<CommandOutputException> CommandOutputExceptions
        {
            get { return mCommandOutputExceptions; }
        }

        #endregion
        #endregion

        #region Test printing
        public void Run()
        {
            try
            {
                // Status changes go through the locked setter so pollers never see a torn value.
                Status = Statuses.Building;
                // To clear the error lists
                mCommandOutputExceptions = new List<CommandOutputException>();

                Thread.Sleep(500);

                // The flag is read once here; a cancel requested later is caught inside
                // PrintLayout.
                bool cancel = Canceled;

                if (mProjectLayout != null && ! cancel)
                {
                    bool valid = PrintLayout();
                    if (! valid)
                    {
                        cancel = true;
                    }
                }

                // Queued jobs are removed only when at least one label was counted; otherwise the
                // status goes straight to Canceled.
                if (cancel)
                {
                    if (CompletedCount > 0)
                    {
                        Status = Statuses.Canceling;

                        Cancel();
                    }
                    Status = Statuses.Canceled;
                }
                else
                {
                    // A build error caught inside PrintLayout still returns true, so the run ends
                    // as Completed with the error kept in CommandOutputExceptions.
                    Status = Statuses.Completed;
                }
            }
            catch (Exception e)
            {
                // Any other exception is only shown in a message box, and Status stays at whatever
                // value it last had, such as Building or Printing.
                MessageBox.Show(e.Message, Settings.Default.ApplicationTitle,
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Only raises the flag; Run notices it between builds and before sending, so a job already
        /// handed to the printer is not stopped by this call alone.
        /// </summary>
        public void SetCancel()
        {
            lock (mLockObject)
            {
                mCanceled = true;
            }
        }

        /// <summary>
        /// Builds every label into one PrinterCommandBuilder and sends the result as a single job.
        /// Returns false only when a cancel was seen; a build error is stored in the list and gives
        /// true.
        /// </summary>
        protected bool PrintLayout()
        {
            bool cancel = false;
            Layout layoutOriginal = mProjectLayout.LayoutReference;
            // To clear the error lists
            List<CommandOutputException> commandOutputExceptions = new List<CommandOutputException>();

            try
            {
                Layout layout = mProjectLayout.LayoutObjectForPreview;

                int printerNo = Settings.Default.PrinterNo;
                // The printer number from the application settings is written into the preview
                // layout before any command is built.
                layout.ItemPrinterNo.Text = printerNo.ToString(CultureInfo.InvariantCulture);

                PrinterCommandBuilder builder = new PrinterCommandBuilder(mProjectLayout, null);

                bool valid = true;
                LayoutSettings settings = (LayoutSettings)layout.Settings.Clone();
                // Only the first build call passes true here; every later call clears it.
                bool first = true;

                // The head label is built with the second flag set and copy and set numbers of 1.
                if (settings.IsHeadLabel)
                {
                    valid = builder.BuildTestPrintCommandForSetPrint(first, true, false, 1, 1, 1);
                    first = false;
                    if (! valid)
                    {
                        string layoutName = builder.ProjectLayout.ToString();
                        CommandOutputException commandOutputException = new CommandOutputException();
                        foreach (BuildStatus buildStatus in builder.Status)
                        {
                            string errorCode = buildStatus.No.ToString(CultureInfo.InvariantCulture);
                            CommandOutputException item = new CommandOutputException(layoutName, errorCode, buildStatus.ItemName, buildStatus.Description);
                            commandOutputException.Add(item);
                            throw commandOutputException;
                        }
                    }
                    else
                    {
                        // A cancel seen here still counts the label just built, and the remaining
                        // builds are then skipped.
                        if (Canceled)
                        {
                            cancel = true;
                        }
                        mCompletedCount++;
                    }
                }

                {
                    int quantity = int.Parse(layout.ItemPrintQuantity.Text, CultureInfo.InvariantCulture);
                    // The copy loop stops at the next copy once a build fails or a cancel is seen,
                    // but the inner set loop has no such check, so the remaining sets of the
                    // current copy are still built.
                    for (int i = 0; i < quantity && (valid && ! cancel); i++)
                    {
                        // With set print on, each copy builds SetPrintCount sets. For example,
                        // quantity 2 and SetPrintCount 3 build (1,1) through (2,3), six labels.
                        for (int j = 1; j <= (layout.Settings.IsSetPrint ? layout.Settings.SetPrintCount : 1); j++)
                        {
                            valid = builder.BuildTestPrintCommandForSetPrint(first, false, false, i + 1, quantity, j);
                            first = false;
                            if (! valid)
                            {
                                string layoutName = builder.ProjectLayout.ToString();
                                CommandOutputException commandOutputException = new CommandOutputException();
                                foreach (BuildStatus buildStatus in builder.Status)
                                {
                                    string errorCode = buildStatus.No.ToString(CultureInfo.InvariantCulture);
                                    CommandOutputException item = new CommandOutputException(layoutName, errorCode, buildStatus.ItemName, buildStatus.Description);
                                    commandOutputException.Add(item);
                                    throw commandOutputException;
                                }
                            }
                            else
                            {
                                if (Canceled)
                                {
                                    cancel = true;
                                }
                                mCompletedCount++;
                            }
                        }
                    }
                }

                // The tail label, built with the third flag set, is skipped when a cancel was
                // already seen.
                if (settings.IsTailLabel && ! cancel)
                {
                    valid = builder.BuildTestPrintCommandForSetPrint(first, false, true, 1, 1, 1);
                    first = false;
                    if (! valid)
                    {
                        string layoutName = builder.ProjectLayout.ToString();
                        CommandOutputException commandOutputException = new CommandOutputException();
                        foreach (BuildStatus buildStatus in builder.Status)
                        {
                            string errorCode = buildStatus.No.ToString(CultureInfo.InvariantCulture);
                            CommandOutputException item = new CommandOutputException(layoutName, errorCode, buildStatus.ItemName, buildStatus.Description);
                            commandOutputException.Add(item);
                            throw commandOutputException;
                        }
                    }
                    else
                    {
                        if (Canceled)
                        {
                            cancel = true;
                        }
                        mCompletedCount++;
                    }
                }

                // A last check of the flag, so a cancel that arrives after the final build still
                // stops the send.
                if (Canceled)
                {
                    cancel = true;
                }

                if (! cancel)
                {
                    Status = Statuses.Printing;
                    // The combined commands go to the printer as one job named after
                    // Application.ProductName, the same name Cancel and CancelJobs use to find
                    // jobs.
                    using (MemoryStream memoryStream = new MemoryStream())
                    {
                        builder.Save(memoryStream);
                        mPrinterDriver.SendBytes(Application.ProductName, memoryStream);
                    }
                }

            }
            catch (CommandOutputException ex)
            {
                // To add to the command output errors list
                mCommandOutputExceptions.Add(ex);
            }
            finally
            {
                // Always restores the layout reference, whether the builds succeed, hit a build
                // error or throw.
                mProjectLayout.LayoutReference = layoutOriginal;
            }

            return ! cancel;
        }

        /// <summary>
        /// Removes the jobs queued under the product name, with one retry. If
        /// GetPrintJobCount(null) then reports no jobs, it sends a one-byte job, waits two seconds,
        /// and removes that job the same way if it is still queued.
        /// </summary>
        protected void Cancel()
        {
            {
                bool cancelOk = CancelJobs();
                if (! cancelOk)
                {
                    // Retry once
                    CancelJobs();
                }
            }

            {
                int jobs = mPrinterDriver.GetPrintJobCount(null);
                if (jobs <= 0)
                {
                    byte[] bytes = new byte[] { 0x18 };
                    mPrinterDriver.SendBytes(Application.ProductName, bytes);

                    // Gives the printer two seconds before the queue is checked for that one-byte
                    // job.
                    Thread.Sleep(2000);

                    int count = mPrinterDriver.GetPrintJobCount(Application.ProductName);
                    if (count > 0)
                    {
                        bool cancelOk = CancelJobs();
                        if (! cancelOk)
                        {
                            // Retry once
                            CancelJobs();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns true at once when CancelPrintJobs reports no jobs; otherwise it polls until none
        /// remain or the time runs out.
        /// </summary>
        protected bool CancelJobs()
        {
            int jobs = mPrinterDriver.CancelPrintJobs(Application.ProductName);
            if (jobs > 0)
            {
                DateTime dateTime = DateTime.Now;
                TimeSpan timeSpan = TimeSpan.Zero;
                // The elapsed time is measured after each one-second sleep and compared with five
                // seconds, so the loop waits roughly six seconds at most.
                while (jobs > 0 && timeSpan <= TimeSpan.FromSeconds(5))
                {
                    Thread.Sleep(1000);
                    jobs = mPrinterDriver.GetPrintJobCount(Application.ProductName);
                    timeSpan = DateTime.Now - dateTime;
                }
            }
            // True means no job under the product name was left at the last check.
            return jobs <= 0;
        }

        #endregion
    }
}
