/*
 * Runs a dump print as soon as the dialog is shown, for either a list of layouts or a set of
 * preset table rows. Each public constructor fills one source and leaves the other null, and a
 * null mLayouts selects the preset rows. Each layout gets a printer command built by
 * PrinterCommandBuilder and sent to the named printer driver. Layouts whose command cannot be
 * built are collected in ErrorTable instead of stopping the run. The Cancel button only sets
 * mCanceled, which the loop reads between layouts; the dialog closes itself with OK, Cancel or
 * Abort.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Windows.Forms;
using DalleTro;
using DalleTro.CommandBuilder;
using DalleTro.Elements;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// ダンプ印刷の実行ダイアログ。レイアウト (またはプリセット テーブルの行を入れたプリセット レイアウト) ごとに
    /// ダンプ印刷のコマンドを作ってプリンタ ドライバに送り、進み具合を表示します。
    /// [キャンセル] で途中で止めると Cancel で閉じます。コマンドを作れなかったレイアウトは ErrorTable に入ります。
    /// </summary>
    public class DumpPrintingDialog : Form
    {
        #region フィールド
        private readonly IList<ProjectLayout> mLayouts;
        private readonly PresetTable mPresetTable;
        private readonly IList<DataRow> mPresetData;
        private readonly string mPrinterName;
        private readonly DataTable mErrorTable;
        private bool mCanceled;

        private Label labelStatus;
        private ProgressBar progressBar;
        private Button buttonCancel;
        #endregion

        #region コンストラクタ
        /// <summary>
        /// レイアウトをダンプ印刷するダイアログを初期化します。
        /// </summary>
        /// <param name="layouts">印刷するレイアウト</param>
        /// <param name="printerName">プリンタ ドライバの名前</param>
        public DumpPrintingDialog(IList<ProjectLayout> layouts, string printerName)
            : this(layouts, null, null, printerName)
        {
        }

        /// <summary>
        /// プリセット テーブルの行をダンプ印刷するダイアログを初期化します。
        /// </summary>
        /// <param name="presetTable">プリセット テーブル</param>
        /// <param name="presetData">印刷する行</param>
        /// <param name="printerName">プリンタ ドライバの名前</param>
        public DumpPrintingDialog(PresetTable presetTable, IList<DataRow> presetData, string printerName)
            : this(null, presetTable, presetData, printerName)
        {
        }

        private DumpPrintingDialog(IList<ProjectLayout> layouts, PresetTable presetTable, IList<DataRow> presetData, string printerName)
        {
            this.mLayouts = layouts;
            this.mPresetTable = presetTable;
            this.mPresetData = presetData;
            this.mPrinterName = printerName;
            this.mErrorTable = new DataTable();
            this.mErrorTable.Locale = CultureInfo.InvariantCulture;
            // The three columns match the values PrintLayout adds for each failed item: layout
            // name, item name and description.
            this.mErrorTable.Columns.Add(Strings.CommandOutputErrorLayoutName);
            this.mErrorTable.Columns.Add(Strings.CommandOutputErrorItem);
            this.mErrorTable.Columns.Add(Strings.CommandOutputErrorDescription);
            this.InitializeComponent();
            this.Text = printerName;
        }
        #endregion

        /// <summary>
        /// コマンドを作れなかった項目の一覧
        /// </summary>
        public DataTable ErrorTable
        {
            get { return this.mErrorTable; }
        }

        /// <summary>
        /// 表示されたら印刷を始めます。
        /// </summary>
        private void DumpPrintingDialog_Shown(object sender, EventArgs e)
        {
            try
            {
                int count = this.mLayouts != null ? this.mLayouts.Count : this.mPresetData.Count;
                // The maximum is kept at least 1 so the bar has a range even with no items. For
                // example, 0 rows gives a Maximum of 1, and the loop ends at once with OK.
                this.progressBar.Maximum = Math.Max(count, 1);
                PrinterDriver printerDriver = new PrinterDriver(this.mPrinterName);
                // mCanceled is read only here, so a layout already started is still sent before
                // the run stops.
                for (int i = 0; i < count && !this.mCanceled; i++)
                {
                    // For preset rows, each row is filled into the preset layout in DumpPrint
                    // mode. A null result is skipped but still advances the progress bar.
                    ProjectLayout projectLayout = this.mLayouts != null
                        ? this.mLayouts[i]
                        : this.mPresetTable.SetDataToPresetLayout(this.mPresetData[i], null, LayoutItem.EditMode.DumpPrint);
                    if (projectLayout != null)
                    {
                        this.labelStatus.Text = projectLayout.ToString();
                        this.PrintLayout(printerDriver, projectLayout);
                    }
                    this.progressBar.Value = i + 1;
                    // [キャンセル] を受け付ける
                    Application.DoEvents();
                }
                // Layouts sent before a cancel are not recalled; the result only reports whether
                // the run was cut short.
                this.DialogResult = this.mCanceled ? DialogResult.Cancel : DialogResult.OK;
            }
            catch (Exception ex)
            {
                MessageBox.Show(ex.Message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Any exception, including one from creating the PrinterDriver, ends the whole run
                // with a message and Abort. Rows already in ErrorTable remain.
                this.DialogResult = DialogResult.Abort;
            }
        }

        /// <summary>
        /// 1 つのレイアウトのダンプ印刷のコマンドを作ってプリンタに送ります。作れなければ ErrorTable に加えます。
        /// </summary>
        private void PrintLayout(PrinterDriver printerDriver, ProjectLayout projectLayout)
        {
            // The layout reference read here is put back in finally, so it is restored even when
            // building or sending throws.
            Layout layoutOriginal = projectLayout.LayoutReference;
            try
            {
                PrinterCommandBuilder builder = new PrinterCommandBuilder(projectLayout, null);
                // A false result means the command could not be built. Each BuildStatus then
                // becomes one ErrorTable row, and nothing is sent.
                if (builder.BuildDumpPrintCommand())
                {
                    using (MemoryStream stream = new MemoryStream())
                    {
                        builder.Save(stream);
                        // The stream is rewound after Save so SendBytes reads the command from its
                        // start. Application.ProductName is passed as the first argument.
                        stream.Position = 0;
                        printerDriver.SendBytes(Application.ProductName, stream);
                    }
                }
                else
                {
                    foreach (BuildStatus status in builder.Status)
                    {
                        this.mErrorTable.Rows.Add(projectLayout.ToString(), status.ItemName, status.Description);
                    }
                }
            }
            finally
            {
                projectLayout.LayoutReference = layoutOriginal;
            }
        }

        private void buttonCancel_Click(object sender, EventArgs e)
        {
            this.mCanceled = true;
        }

        /// <summary>
        /// ControlBox is off, so the window has no close box. buttonCancel has no DialogResult, so
        /// clicking it only sets mCanceled, and the loop in the Shown handler then closes the
        /// dialog.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelStatus = new Label();
            this.progressBar = new ProgressBar();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelStatus.AutoEllipsis = true;
            this.labelStatus.Location = new Point(12, 12);
            this.labelStatus.Name = "labelStatus";
            this.labelStatus.Size = new Size(360, 16);
            this.progressBar.Location = new Point(12, 36);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(360, 20);
            this.buttonCancel.Location = new Point(282, 66);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.buttonCancel.Click += new EventHandler(this.buttonCancel_Click);
            this.ClientSize = new Size(384, 101);
            this.ControlBox = false;
            this.Controls.Add(this.labelStatus);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.buttonCancel);
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.Name = "DumpPrintingDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Shown += new EventHandler(this.DumpPrintingDialog_Shown);
            this.ResumeLayout(false);
        }
    }
}
