/*
 * Waits for a USB printer by polling. A timer, enabled as the form is built, fires every
 * PollingInterval milliseconds and first raises TimerUpdate for the owner. It then looks under the
 * folder named by WINAPI_USB_DEVICES for subfolders whose names contain the product ID. When
 * exactly one is found, its path is kept for DevicePath and setting DialogResult to OK closes the
 * dialog. Cancel closes it with DevicePath still null, and closing the form stops the timer.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// USB で接続されるプリンタを待つダイアログ。プリンタが 1 台見つかったら、そのデバイス パスを返して OK で閉じます。
    /// </summary>
    /// <remarks>
    /// USB プリンタのデバイス パスは、環境変数 WINAPI_USB_DEVICES が指すフォルダの下の、
    /// 名前に製品 ID を含むフォルダです (stubs/winapi.c の USB ポートがその下の PIPE00 / PIPE01 を開きます)。
    /// </remarks>
    public class UsbWaitDialog : Form
    {
        #region 定数
        /// <summary>
        /// USB プリンタのデバイス パスを置くフォルダを指す環境変数
        /// </summary>
        public const string UsbDevicesVariable = "WINAPI_USB_DEVICES";

        /// <summary>
        /// プリンタを探す間隔 (ミリ秒)
        /// </summary>
        private const int PollingInterval = 500;
        #endregion

        #region フィールド
        /// <summary>
        /// Set before InitializeComponent enables the timer. A null or empty value makes every
        /// search return nothing, so the dialog waits until cancelled.
        /// </summary>
        private readonly string mProductId;
        private string mDevicePath;
        private Timer timer;
        private Label labelMessage;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="productId">プリンタの USB 製品 ID</param>
        /// <param name="title">タイトル</param>
        public UsbWaitDialog(string productId, string title)
        {
            this.mProductId = productId;
            this.InitializeComponent();
            this.Text = title;
            this.labelMessage.Text = Strings.UsbDownloadTitle;
        }

        /// <summary>
        /// 待っている間、一定の間隔で発生します。
        /// </summary>
        public event EventHandler TimerUpdate;

        /// <summary>
        /// 見つかったプリンタのデバイス パス
        /// </summary>
        public string DevicePath
        {
            get { return this.mDevicePath; }
        }

        /// <summary>
        /// 接続されている、指定した製品 ID の USB プリンタのデバイス パスを取得します。
        /// </summary>
        /// <param name="productId">USB 製品 ID</param>
        /// <returns>デバイス パス (見つからなければ空の配列)</returns>
        public static string[] GetUsbPrintDevicePath(string productId)
        {
            List<string> result = new List<string>();
            string root = Environment.GetEnvironmentVariable(UsbDevicesVariable);
            // An unset variable, a missing folder or an empty product ID gives an empty array
            // without touching the file system.
            if (!string.IsNullOrEmpty(root) && Directory.Exists(root) && !string.IsNullOrEmpty(productId))
            {
                foreach (string directory in Directory.GetDirectories(root))
                {
                    // The test is a case-insensitive substring match on the last path segment
                    // only; product ID "ab12" matches a folder named "USB_AB12_01".
                    if (CultureInfo.InvariantCulture.CompareInfo.IndexOf(Path.GetFileName(directory), productId, CompareOptions.IgnoreCase) >= 0)
                    {
                        result.Add(directory);
                    }
                }
            }
            return result.ToArray();
        }

        private void timer_Tick(object sender, EventArgs e)
        {
            EventHandler handler = this.TimerUpdate;
            if (handler != null)
            {
                handler(this, EventArgs.Empty);
            }
            // A TimerUpdate handler or an earlier tick may already have set a result. The form is
            // then closing, so no scan runs and DevicePath is not replaced.
            if (this.DialogResult != DialogResult.None)
            {
                return;
            }
            string[] devicePaths = GetUsbPrintDevicePath(this.mProductId);
            // No match and several matches are both ignored, and polling goes on at the next tick.
            if (devicePaths.Length == 1)
            {
                this.mDevicePath = devicePaths[0];
                this.DialogResult = DialogResult.OK;
            }
        }

        private void UsbWaitDialog_FormClosed(object sender, FormClosedEventArgs e)
        {
            // Stops the ticks so no scan or TimerUpdate happens after the form is gone.
            this.timer.Stop();
        }

        private void InitializeComponent()
        {
            this.timer = new Timer();
            this.labelMessage = new Label();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.timer.Enabled = true;
            this.timer.Interval = PollingInterval;
            this.timer.Tick += new EventHandler(this.timer_Tick);
            this.labelMessage.Location = new Point(12, 12);
            this.labelMessage.Name = "labelMessage";
            this.labelMessage.Size = new Size(360, 60);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(282, 80);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(384, 117);
            this.Controls.Add(this.labelMessage);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UsbWaitDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.FormClosed += new FormClosedEventHandler(this.UsbWaitDialog_FormClosed);
            this.ResumeLayout(false);
        }
    }
}
