/*
 * Runs a test print on a background thread and shows its progress until the run stops. Showing the
 * form starts the worker and a timer; each tick reads the shared TestPrinting object's status and
 * completed count to update the labels and progress bar, and once the worker has ended it sets the
 * dialog result, OK only for a Completed run. The cancel button and any close attempt while the
 * worker runs both call SetCancel, and the form stays open until the worker has stopped.
 */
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
    /// 試験印刷の進捗ダイアログ
    /// 試験印刷を別スレッドで実行し、その進捗を表示します。キャンセルボタンで印刷中のラベルの後に停止を要求します。
    /// 印刷が完了したときはOK、それ以外はキャンセルで閉じます。
    /// </summary>
    public partial class TestPrintingDialog : Form
    {
        #region メンバ変数
        /// <summary>
        /// 試験印刷
        /// </summary>
        private TestPrinting mTestPrinting;

        /// <summary>
        /// 試験印刷を実行するスレッド
        /// </summary>
        private Thread mThread;

        /// <summary>
        /// 印刷する総枚数
        /// </summary>
        private int mTotalCount;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="projectLayout">印刷するレイアウト</param>
        /// <param name="printerName">プリンタ名</param>
        public TestPrintingDialog(ProjectLayout projectLayout, string printerName)
        {
            InitializeComponent();

            Text = Settings.Default.ApplicationTitle;
            mTestPrinting = new TestPrinting(this, projectLayout, printerName);
            // Counted before the run starts, because counting swaps the layout reference.
            mTotalCount = mTestPrinting.TotalCount;
            // A total of 0 still gives a maximum of 1, and the tick clamps Value to this maximum.
            progressBarPages.Maximum = Math.Max(mTotalCount, 1);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 試験印刷で発生したコマンド出力エラー
        /// </summary>
        public List<CommandOutputException> CommandOutputExceptions
        {
            get { return mTestPrinting.CommandOutputExceptions; }
        }
        #endregion

        #region フォームイベント
        /// <summary>
        /// 表示時（試験印刷を開始する）
        /// </summary>
        private void TestPrintingDialog_Shown(object sender, EventArgs e)
        {
            mThread = new Thread(mTestPrinting.Run);
            mThread.IsBackground = true;
            // A background thread does not keep the process alive if the application exits during
            // printing.
            mThread.Start();
            timerStatus.Start();
        }

        /// <summary>
        /// 閉じられる時
        /// </summary>
        private void TestPrintingDialog_FormClosing(object sender, FormClosingEventArgs e)
        {
            // The dialog stays open until the worker has stopped.
            if (mThread != null && mThread.IsAlive)
            {
                mTestPrinting.SetCancel();
                // The tick sets DialogResult once the worker ends, which closes a modally shown
                // form; by then IsAlive is false, so that close goes through.
                e.Cancel = true;
            }
        }
        #endregion

        #region タイマーイベント
        /// <summary>
        /// 進捗の更新時
        /// </summary>
        private void timerStatus_Tick(object sender, EventArgs e)
        {
            // Both values are read from the object the worker updates; any status other than
            // Printing or Canceling shows the building text.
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
            // Clamped because a Value above Maximum throws; for example 5 completed with a maximum
            // of 4 shows 4.
            progressBarPages.Value = Math.Min(completed, progressBarPages.Maximum);

            // A run that ended without completing (cancelled, or stopped by an error that Run
            // has shown) closes as cancelled.
            if (!mThread.IsAlive)
            {
                timerStatus.Stop();
                DialogResult = (mTestPrinting.Status == TestPrinting.Statuses.Completed) ? DialogResult.OK : DialogResult.Cancel;
            }
        }
        #endregion

        #region キャンセルボタンイベント
        /// <summary>
        /// キャンセルボタンクリック時
        /// </summary>
        private void buttonCancel_Click(object sender, EventArgs e)
        {
            // Disabling the button stops a second click from repeating the request; the dialog
            // closes only through the tick once the worker ends.
            mTestPrinting.SetCancel();
            buttonCancel.Enabled = false;
        }
        #endregion
    }
}
