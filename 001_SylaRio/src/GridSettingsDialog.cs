/*
 * Shows a dialog for the layout grid's horizontal and vertical spacing in millimetres and checks
 * both values before accepting them. The constructor works out the smallest allowed spacing from
 * the printer resolution and fills the text boxes. ReadInterval parses and checks each box. On OK,
 * the new values are stored only if both boxes pass, and the caller reads them back through
 * IntervalXMm and IntervalYMm.
 */
using System;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using SylaRio.Language;
using SylaRio.Properties;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    /// <summary>
    /// レイアウト画面のグリッドの間隔 (mm) を設定するダイアログ。
    /// 間隔はプリンタの 2 ドット分より小さくできません (レイアウト画面もそれより細かいグリッドは描きません)。
    /// </summary>
    public class GridSettingsDialog : Form
    {
        #region フィールド
        /// <summary>
        /// 間隔の最小値 (mm)
        /// </summary>
        private readonly decimal mIntervalMinMm;

        private decimal mIntervalXMm;
        private decimal mIntervalYMm;

        private Label labelIntervalX;
        private TextBox textBoxIntervalX;
        private Label labelIntervalY;
        private TextBox textBoxIntervalY;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="layoutSettings">プロジェクトのレイアウト設定 (プリンタの解像度を使う)</param>
        /// <param name="intervalXMm">横の間隔 (mm)</param>
        /// <param name="intervalYMm">縦の間隔 (mm)</param>
        public GridSettingsDialog(LayoutSettings layoutSettings, decimal intervalXMm, decimal intervalYMm)
        {
            this.InitializeComponent();
            this.Text = Settings.Default.ApplicationTitle;
            // The minimum is two printer dots converted to mm and rounded to two decimals. If
            // DotToMm(2) returned 0.125, the minimum would be 0.13. With no settings or no printer
            // info it is 0, and only the positive check still applies.
            this.mIntervalMinMm = (layoutSettings == null || layoutSettings.PrinterInfo == null)
                ? 0m : Math.Round((decimal)layoutSettings.PrinterInfo.BasicInfo.DotToMm(2), 2, MidpointRounding.AwayFromZero);
            // These keep the caller's values until OK succeeds, so after Cancel the properties
            // return the inputs unchanged.
            this.mIntervalXMm = intervalXMm;
            this.mIntervalYMm = intervalYMm;
            // Values are formatted with the current culture, the same culture ReadInterval parses
            // with.
            this.textBoxIntervalX.Text = intervalXMm.ToString(CultureInfo.CurrentCulture);
            this.textBoxIntervalY.Text = intervalYMm.ToString(CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// 横の間隔 (mm)
        /// </summary>
        public decimal IntervalXMm
        {
            get { return this.mIntervalXMm; }
        }

        /// <summary>
        /// 縦の間隔 (mm)
        /// </summary>
        public decimal IntervalYMm
        {
            get { return this.mIntervalYMm; }
        }

        /// <summary>
        /// 入力を読み取ります。数値でなければ、または最小値より小さければ、メッセージを表示して false を返します。
        /// </summary>
        private bool ReadInterval(TextBox textBox, string invalidInputMessage, string invalidMinMessage, out decimal value)
        {
            string message = null;
            // A failed parse leaves value at 0. Zero and negative numbers count as invalid input
            // even when the minimum is 0.
            if (!decimal.TryParse(textBox.Text, NumberStyles.Number, CultureInfo.CurrentCulture, out value) || value <= 0m)
            {
                message = invalidInputMessage;
            }
            else if (value < this.mIntervalMinMm)
            {
                // invalidMinMessage is used as a format string, with the minimum as its first
                // argument.
                message = string.Format(CultureInfo.CurrentCulture, invalidMinMessage, this.mIntervalMinMm);
            }
            if (message != null)
            {
                MessageBox.Show(this, message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                // Selecting and focusing the bad box lets the user retype at once.
                textBox.SelectAll();
                textBox.Focus();
                return false;
            }
            return true;
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            decimal x, y;
            // Because of short-circuiting, Y is read only when X passes, so only one warning
            // appears at a time.
            if (!this.ReadInterval(this.textBoxIntervalX, ErrorMessage.InvalidGridIntervalXInput, ErrorMessage.InvalidGridIntervalXMin, out x)
                || !this.ReadInterval(this.textBoxIntervalY, ErrorMessage.InvalidGridIntervalYInput, ErrorMessage.InvalidGridIntervalYMin, out y))
            {
                return;
            }
            // The fields change only after both values are valid.
            this.mIntervalXMm = x;
            this.mIntervalYMm = y;
            this.DialogResult = DialogResult.OK;
        }

        /// <summary>
        /// OK has no DialogResult of its own, so the dialog stays open on bad input. Cancel closes
        /// it directly, and Enter and Escape trigger OK and Cancel.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelIntervalX = new Label();
            this.textBoxIntervalX = new TextBox();
            this.labelIntervalY = new Label();
            this.textBoxIntervalY = new TextBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelIntervalX.AutoSize = true;
            this.labelIntervalX.Location = new Point(12, 15);
            this.labelIntervalX.Name = "labelIntervalX";
            this.labelIntervalX.Text = "labelIntervalX";
            this.textBoxIntervalX.Location = new Point(150, 12);
            this.textBoxIntervalX.Name = "textBoxIntervalX";
            this.textBoxIntervalX.Size = new Size(100, 20);
            this.textBoxIntervalX.TabIndex = 0;
            this.labelIntervalY.AutoSize = true;
            this.labelIntervalY.Location = new Point(12, 45);
            this.labelIntervalY.Name = "labelIntervalY";
            this.labelIntervalY.Text = "labelIntervalY";
            this.textBoxIntervalY.Location = new Point(150, 42);
            this.textBoxIntervalY.Name = "textBoxIntervalY";
            this.textBoxIntervalY.Size = new Size(100, 20);
            this.textBoxIntervalY.TabIndex = 1;
            this.buttonOK.Location = new Point(94, 78);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(75, 23);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = Strings.ButtonOk;
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(175, 78);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(75, 23);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(262, 113);
            this.Controls.AddRange(new Control[] { this.labelIntervalX, this.textBoxIntervalX, this.labelIntervalY,
                this.textBoxIntervalY, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "GridSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
