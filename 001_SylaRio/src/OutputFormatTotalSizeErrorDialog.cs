/*
 * Shows a read-only dialog that lists each output format's size and compares the summed size with
 * a maximum. The constructor fills a DataTable with one row per dictionary entry, binds it to the
 * grid, and writes "total / max" into the label, with thousands separators in the current culture.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Globalization;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 出力する帳票の合計の容量がプリンタの最大容量を超えたことを、帳票ごとの容量の一覧とともに知らせるダイアログ
    /// </summary>
    public class OutputFormatTotalSizeErrorDialog : Form
    {
        private Label labelTotalSize;
        private DataGridView dataGridViewSizes;
        private Button buttonOK;

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="outputFormatSizes">帳票ごとの容量 (バイト)</param>
        /// <param name="project">プロジェクト</param>
        /// <param name="outputFormatTotalSizeMax">最大容量 (バイト)</param>
        public OutputFormatTotalSizeErrorDialog(IDictionary<ProjectLayout, long> outputFormatSizes, Project project, long outputFormatTotalSizeMax)
        {
            this.InitializeComponent();

            DataTable table = new DataTable();
            table.Locale = CultureInfo.InvariantCulture;
            // The first column's header depends on whether the project is a preset-table project;
            // both columns are added by name only, so they hold strings and sizes are stored
            // already formatted.
            table.Columns.Add(project.IsPresetTableProject ? Strings.CommandOutputErrorPresetLayoutName : Strings.CommandOutputErrorLayoutName);
            table.Columns.Add(Strings.LayoutSizeFormat);
            long total = 0L;
            foreach (KeyValuePair<ProjectLayout, long> pair in outputFormatSizes)
            {
                // Rows follow the dictionary's enumeration order; with comma grouping, a size of
                // 1234567 shows as 1,234,567.
                table.Rows.Add(pair.Key.ToString(), pair.Value.ToString("N0", CultureInfo.CurrentCulture));
                total += pair.Value;
            }
            this.dataGridViewSizes.DataSource = table;
            // An empty dictionary gives a total of 0. Sizes 1000 and 2500 with a maximum of 3000
            // show "3,500 / 3,000".
            this.labelTotalSize.Text = total.ToString("N0", CultureInfo.CurrentCulture) + " / " + outputFormatTotalSizeMax.ToString("N0", CultureInfo.CurrentCulture);
        }

        private void InitializeComponent()
        {
            this.labelTotalSize = new Label();
            this.dataGridViewSizes = new DataGridView();
            this.buttonOK = new Button();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSizes)).BeginInit();
            this.SuspendLayout();
            this.labelTotalSize.AutoSize = true;
            this.labelTotalSize.Location = new Point(12, 12);
            this.labelTotalSize.Name = "labelTotalSize";
            this.dataGridViewSizes.AllowUserToAddRows = false;
            this.dataGridViewSizes.AllowUserToDeleteRows = false;
            this.dataGridViewSizes.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.dataGridViewSizes.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            this.dataGridViewSizes.Location = new Point(12, 36);
            this.dataGridViewSizes.Name = "dataGridViewSizes";
            this.dataGridViewSizes.ReadOnly = true;
            this.dataGridViewSizes.RowHeadersVisible = false;
            this.dataGridViewSizes.Size = new Size(460, 280);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(382, 326);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.Text = Strings.ButtonOk;
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonOK;
            this.ClientSize = new Size(484, 361);
            this.Controls.Add(this.labelTotalSize);
            this.Controls.Add(this.dataGridViewSizes);
            this.Controls.Add(this.buttonOK);
            this.MinimizeBox = false;
            this.Name = "OutputFormatTotalSizeErrorDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewSizes)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
