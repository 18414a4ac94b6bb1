using System;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.PrinterInfos;
using LorveVelEmu.Language;
using LorveVelEmu.Properties;

namespace LorveVelEmu
{
    /// <summary>
    /// Edits the device number written into the layouts for preview and test print. OK closes the
    /// dialog only for a number from 0 to the input device's PrinterNoMax (any number of 0 or
    /// more when the device gives no maximum).
    /// </summary>
    public partial class InputValueDetailDialog : Form
    {
        int mPrinterNo;
        int mPrinterNoMax;

        public InputValueDetailDialog(int printerNo, InputDeviceInfo deviceInfo)
        {
            InitializeComponent();

            Text = Settings.Default.ApplicationTitle;
            labelPrinterNo.Text = Strings.PrinterNo;
            mPrinterNo = printerNo;
            mPrinterNoMax = (deviceInfo == null) ? 0 : deviceInfo.ExtendedCommandInfo.PrinterNoMax;
            textBoxPrinterNo.Text = printerNo.ToString(CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The device number, changed only when the dialog closed with OK.
        /// </summary>
        public int PrinterNo
        {
            get { return mPrinterNo; }
        }

        void buttonOK_Click(object sender, EventArgs e)
        {
            int printerNo;
            bool valid = int.TryParse(textBoxPrinterNo.Text, NumberStyles.None, CultureInfo.InvariantCulture, out printerNo)
                && (mPrinterNoMax <= 0 || printerNo <= mPrinterNoMax);
            if (!valid)
            {
                MessageBox.Show(Strings.MessageInvalidInputValue, Settings.Default.ApplicationTitle,
                    MessageBoxButtons.OK, MessageBoxIcon.Warning);
                textBoxPrinterNo.SelectAll();
                textBoxPrinterNo.Focus();
                return;
            }
            mPrinterNo = printerNo;
            DialogResult = DialogResult.OK;
        }
    }
}
