/*
 * Shows the name of the table about to be overwritten, with every layout passed in listed in a
 * list box where nothing can be selected. The caller reads OK or Cancel from the dialog result.
 * The constructor fills the label and list only after InitializeComponent has created them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// 上書きするテーブルを参照しているレイアウトの一覧を示し、上書きしてよいかを確かめるダイアログ。
    /// OK なら上書き、Cancel なら上書きしません。
    /// </summary>
    public class TableReferenceLayoutDialog : Form
    {
        private Label labelTable;
        private ListBox listBoxLayouts;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="table">上書きするテーブル</param>
        /// <param name="referenceLayouts">テーブルを参照しているレイアウト</param>
        public TableReferenceLayoutDialog(ProjectTable table, IList<ProjectLayout> referenceLayouts)
        {
            this.InitializeComponent();
            this.Text = Settings.Default.ApplicationTitle;
            this.labelTable.Text = table.ToString();
            foreach (ProjectLayout layout in referenceLayouts)
            {
                // Each layout object is added directly, so the list shows each one's ToString
                // text.
                this.listBoxLayouts.Items.Add(layout);
            }
        }

        /// <summary>
        /// Both buttons carry DialogResult values, so a click closes the modal dialog without any
        /// handler. Enter and Esc reach them through AcceptButton and CancelButton.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelTable = new Label();
            this.listBoxLayouts = new ListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelTable.AutoEllipsis = true;
            this.labelTable.Location = new Point(12, 12);
            this.labelTable.Name = "labelTable";
            this.labelTable.Size = new Size(360, 16);
            this.listBoxLayouts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxLayouts.Location = new Point(12, 36);
            this.listBoxLayouts.Name = "listBoxLayouts";
            this.listBoxLayouts.SelectionMode = SelectionMode.None;
            this.listBoxLayouts.Size = new Size(360, 160);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(196, 206);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 25);
            this.buttonOK.Text = Strings.ButtonOk;
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(287, 206);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 25);
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(384, 241);
            this.Controls.AddRange(new Control[] { this.labelTable, this.listBoxLayouts, this.buttonOK, this.buttonCancel });
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "TableReferenceLayoutDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
