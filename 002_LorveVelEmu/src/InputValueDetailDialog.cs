/*
 * Edits a printer number in a modal dialog. The constructor fills the text box from the given
 * number and reads the upper limit from the input device info. The OK handler parses and checks
 * the text, then stores it and closes with DialogResult.OK. The caller reads PrinterNo afterwards;
 * Cancel closes through the designer's DialogResult.Cancel and leaves the number as passed in.
 */
using System;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.PrinterInfos;
using LorveVelEmu.Language;
using LorveVelEmu.Properties;

namespace LorveVelEmu
{
    /// <summary>
    /// 詳細設定ダイアログ
    /// プレビューと試験印刷でレイアウトに設定する号機番号を編集します。OKで閉じるのは、0から入力端末の
    /// PrinterNoMaxまでの番号のときだけです（入力端末に最大値がないときは0以上の番号）。
    /// </summary>
    public partial class InputValueDetailDialog : Form
    {
        #region メンバ変数
        /// <summary>
        /// 号機番号
        /// </summary>
        private int mPrinterNo;

        /// <summary>
        /// 号機番号の最大値（0以下のときは上限なし）
        /// </summary>
        private int mPrinterNoMax;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="printerNo">号機番号</param>
        /// <param name="deviceInfo">入力端末情報</param>
        public InputValueDetailDialog(int printerNo, InputDeviceInfo deviceInfo)
        {
            InitializeComponent();

            Text = Settings.Default.ApplicationTitle;
            labelPrinterNo.Text = Strings.PrinterNo;
            mPrinterNo = printerNo;
            // Without device info the limit is 0, which the OK check treats as no upper limit.
            mPrinterNoMax = (deviceInfo == null) ? 0 : deviceInfo.ExtendedCommandInfo.PrinterNoMax;
            textBoxPrinterNo.Text = printerNo.ToString(CultureInfo.InvariantCulture);
        }
        #endregion

        #region プロパティ
        /// <summary>
        /// 号機番号（OKで閉じたときだけ変更される）
        /// </summary>
        public int PrinterNo
        {
            get { return mPrinterNo; }
        }
        #endregion

        #region OKボタンイベント
        /// <summary>
        /// OKボタンクリック時
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            int printerNo;
            // NumberStyles.None accepts digits only, so a sign, spaces or empty text fail, as do
            // values above int.MaxValue; with a limit of 4, "4" passes and "5" is rejected.
            bool valid = int.TryParse(textBoxPrinterNo.Text, NumberStyles.None, CultureInfo.InvariantCulture, out printerNo)
                && (mPrinterNoMax <= 0 || printerNo <= mPrinterNoMax);
            if (!valid)
            {
                MessageBox.Show(Strings.MessageInvalidInputValue, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // DialogResult is not set, so the dialog stays open, and the selected, focused
                // text can be retyped at once.
                textBoxPrinterNo.SelectAll();
                textBoxPrinterNo.Focus();
                return;
            }
            mPrinterNo = printerNo;
            DialogResult = DialogResult.OK;
        }
        #endregion
    }
}
