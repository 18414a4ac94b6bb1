/*
 * Lets the user pick a removable drive as the output destination and, optionally, confirm the
 * output before the dialog closes with OK. The constructor stores the project and two flags, then
 * lists the removable drives. The refresh button rebuilds that list, and the OK button is enabled
 * only while an item is selected. The OK handler, also wired to a double-click on the list, checks
 * that the drive is ready and asks for confirmation when requested. Only then does it set
 * DialogResult.OK, after which callers read SelectedPath.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 出力先のリムーバブル ディスク (SD カードなど) を選ぶダイアログ
    /// </summary>
    public class OutputRemovableDiskSelectionDialog : Form
    {
        #region フィールド
        /// <summary>
        /// 出力するプロジェクト
        /// </summary>
        private readonly Project mProject;

        /// <summary>
        /// 出力の前に確認するかどうか
        /// </summary>
        private readonly bool mConfirmOutput;

        /// <summary>
        /// 変更分だけ出力するかどうか
        /// </summary>
        private readonly bool mDifferenceOnly;

        private Label labelDescription1;
        private Label labelDescription2;
        private ListBox listBoxDrive;
        private Button buttonRefresh;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="project">出力するプロジェクト</param>
        /// <param name="confirmOutput">OK のときに出力の確認をするかどうか</param>
        /// <param name="differenceOnly">変更分だけ出力するかどうか (確認の文言が変わる)</param>
        public OutputRemovableDiskSelectionDialog(Project project, bool confirmOutput, bool differenceOnly)
        {
            this.mProject = project;
            this.mConfirmOutput = confirmOutput;
            this.mDifferenceOnly = differenceOnly;
            this.InitializeComponent();
            this.Text = Strings.OutputRemovableDiskSelectionDialog_Text;
            this.labelDescription1.Text = Strings.OutputRemovableDiskSelectionDialog_labelDescription1_Text;
            this.labelDescription2.Text = Strings.OutputRemovableDiskSelectionDialog_labelDescription2_Text;
            // This must run after InitializeComponent, because it fills listBoxDrive and sets
            // buttonOK, which do not exist before then.
            this.RefreshDrives();
        }

        /// <summary>
        /// 選ばれたドライブのルート フォルダ
        /// </summary>
        public string SelectedPath
        {
            get
            {
                DriveItem item = this.listBoxDrive.SelectedItem as DriveItem;
                // Returns an empty string when nothing is selected; a selected drive E: yields its
                // root folder, "E:\".
                return item == null ? string.Empty : item.Drive.RootDirectory.FullName;
            }
        }

        /// <summary>
        /// リムーバブル ディスクの一覧を作り直します。
        /// </summary>
        private void RefreshDrives()
        {
            // Clearing first keeps a refresh from duplicating entries. The list then holds only
            // DriveType.Removable drives, in GetDrives order, whether or not they are ready.
            this.listBoxDrive.Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                if (drive.DriveType == DriveType.Removable)
                {
                    this.listBoxDrive.Items.Add(new DriveItem(drive));
                }
            }
            // The first drive is preselected; with no removable drive the index stays -1 and OK
            // stays disabled.
            if (this.listBoxDrive.Items.Count > 0)
            {
                this.listBoxDrive.SelectedIndex = 0;
            }
            this.buttonOK.Enabled = this.listBoxDrive.SelectedIndex >= 0;
        }

        private void buttonRefresh_Click(object sender, EventArgs e)
        {
            this.RefreshDrives();
        }

        private void listBoxDrive_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = this.listBoxDrive.SelectedIndex >= 0;
        }

        /// <summary>
        /// A double-click with no selection reaches the null check and does nothing.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            DriveItem item = this.listBoxDrive.SelectedItem as DriveItem;
            if (item == null)
            {
                return;
            }
            // A drive with no media is not ready, so the dialog shows a warning and stays open for
            // the user to insert media and retry.
            if (!item.Drive.IsReady)
            {
                MessageBox.Show(ErrorMessage.DriveIsNotReady, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (this.mConfirmOutput)
            {
                // The difference-only flag only changes which confirmation text is shown.
                string message = this.mDifferenceOnly ? MessageString.CommandOutputConfirmationDifferenceOnly : MessageString.CommandOutputConfirmation;
                if (MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) != DialogResult.OK)
                {
                    return;
                }
            }
            // buttonOK has no DialogResult of its own, so each early return above leaves the
            // dialog open; only this path closes it with OK.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        private void InitializeComponent()
        {
            this.labelDescription1 = new Label();
            this.labelDescription2 = new Label();
            this.listBoxDrive = new ListBox();
            this.buttonRefresh = new Button();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.labelDescription1.AutoSize = true;
            this.labelDescription1.Location = new Point(12, 12);
            this.labelDescription1.Name = "labelDescription1";
            this.labelDescription2.AutoSize = true;
            this.labelDescription2.Location = new Point(12, 34);
            this.labelDescription2.Name = "labelDescription2";
            this.listBoxDrive.Location = new Point(12, 60);
            this.listBoxDrive.Name = "listBoxDrive";
            this.listBoxDrive.Size = new Size(300, 124);
            this.listBoxDrive.TabIndex = 0;
            this.listBoxDrive.SelectedIndexChanged += new EventHandler(this.listBoxDrive_SelectedIndexChanged);
            this.listBoxDrive.DoubleClick += new EventHandler(this.buttonOK_Click);
            this.buttonRefresh.Location = new Point(320, 60);
            this.buttonRefresh.Name = "buttonRefresh";
            this.buttonRefresh.Size = new Size(90, 25);
            this.buttonRefresh.TabIndex = 1;
            this.buttonRefresh.Text = "buttonRefresh";
            this.buttonRefresh.Click += new EventHandler(this.buttonRefresh_Click);
            this.buttonOK.Location = new Point(224, 196);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(90, 25);
            this.buttonOK.TabIndex = 2;
            this.buttonOK.Text = "OK";
            this.buttonOK.Click += new EventHandler(this.buttonOK_Click);
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(320, 196);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(90, 25);
            this.buttonCancel.TabIndex = 3;
            this.buttonCancel.Text = "buttonCancel";
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(422, 233);
            this.Controls.AddRange(new Control[] { this.labelDescription1, this.labelDescription2, this.listBoxDrive, this.buttonRefresh, this.buttonOK, this.buttonCancel });
            this.FormBorderStyle = FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutputRemovableDiskSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        /// <summary>
        /// ドライブの一覧の項目 (「E:\ (リムーバブル ディスク)」のように表示する)
        /// </summary>
        internal class DriveItem
        {
            public DriveItem(DriveInfo drive)
            {
                this.Drive = drive;
            }

            public DriveInfo Drive { get; private set; }

            public override string ToString()
            {
                // Reading VolumeLabel can throw IOException, for example if the media is removed
                // after the IsReady check. In that case, as with a blank label, the
                // Strings.RemovableDisk text is shown instead, giving "E:\ (label)".
                string label = string.Empty;
                try
                {
                    label = this.Drive.IsReady ? this.Drive.VolumeLabel : string.Empty;
                }
                catch (IOException)
                {
                }
                return this.Drive.Name + " (" + (string.IsNullOrEmpty(label) ? Strings.RemovableDisk : label) + ")";
            }
        }
    }
}
