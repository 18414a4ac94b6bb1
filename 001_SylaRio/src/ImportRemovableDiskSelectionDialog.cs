/*
 * Lists the removable drives that are ready and already hold the file at a given path relative to
 * the drive root, and returns the full path on the drive the user picks. The constructor
 * normalizes the relative path and fills the list. The Refresh button builds the list again. OK
 * and a double-click both run the same handler, which checks again that the file exists, because a
 * disk can be removed between listing and confirming. If the check fails, it warns and rebuilds
 * the list instead of closing.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using SylaRio.Language;

namespace SylaRio
{
    /// <summary>
    /// 取り込むファイルがあるリムーバブル ディスク (SD カードなど) を選ぶダイアログ
    /// </summary>
    public class ImportRemovableDiskSelectionDialog : Form
    {
        #region フィールド
        /// <summary>
        /// ドライブのルートからの取り込むファイルのパス
        /// </summary>
        private readonly string mRelativeFilePath;

        /// <summary>
        /// The description texts are filled in by the constructor from localized strings.
        /// </summary>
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
        /// <param name="relativeFilePath">ドライブのルートからの取り込むファイルのパス</param>
        public ImportRemovableDiskSelectionDialog(string relativeFilePath)
        {
            // Leading separators are trimmed because Path.Combine returns the second argument
            // unchanged when it is rooted, which would drop the drive root. For example,
            // "\Data\a.csv" becomes "Data\a.csv".
            this.mRelativeFilePath = relativeFilePath.TrimStart('\\', '/');
            this.InitializeComponent();
            this.Text = Strings.ImportRemovableDiskSelectionDialog_Text;
            this.labelDescription1.Text = Strings.ImportRemovableDiskSelectionDialog_labelDescription1_Text;
            this.labelDescription2.Text = Strings.ImportRemovableDiskSelectionDialog_labelDescription2_Text;
            // This must run after InitializeComponent, because it fills the list box and enables
            // the OK button.
            this.RefreshDrives();
        }

        /// <summary>
        /// 選ばれたドライブの取り込むファイルのパス
        /// </summary>
        public string ImportFile
        {
            get
            {
                // With nothing selected, the cast yields null, so the property returns an empty
                // string instead of throwing.
                OutputRemovableDiskSelectionDialog.DriveItem item = this.listBoxDrive.SelectedItem as OutputRemovableDiskSelectionDialog.DriveItem;
                return item == null ? string.Empty : this.GetImportFile(item.Drive);
            }
        }

        /// <summary>
        /// ドライブの取り込むファイルのパスを取得します。
        /// </summary>
        private string GetImportFile(DriveInfo drive)
        {
            // Backslashes become the platform separator before joining. For example, root "E:\"
            // and "Data\a.csv" give "E:\Data\a.csv".
            return Path.Combine(drive.RootDirectory.FullName, this.mRelativeFilePath.Replace('\\', Path.DirectorySeparatorChar));
        }

        /// <summary>
        /// 取り込むファイルがあるリムーバブル ディスクの一覧を作り直します。
        /// </summary>
        private void RefreshDrives()
        {
            this.listBoxDrive.Items.Clear();
            foreach (DriveInfo drive in DriveInfo.GetDrives())
            {
                // IsReady is checked before File.Exists so that drives without media are skipped
                // before any file lookup on them.
                if (drive.DriveType == DriveType.Removable && drive.IsReady && File.Exists(this.GetImportFile(drive)))
                {
                    this.listBoxDrive.Items.Add(new OutputRemovableDiskSelectionDialog.DriveItem(drive));
                }
            }
            // The first matching drive is preselected. With no matches, nothing is selected and OK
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
        /// With nothing selected (for example, a double-click on an empty list), ImportFile is
        /// empty, File.Exists returns false, and the warning path runs.
        /// </summary>
        private void buttonOK_Click(object sender, EventArgs e)
        {
            if (!File.Exists(this.ImportFile))
            {
                // The message shows the trimmed relative path, not the full path on the drive.
                string message = string.Format(ErrorMessage.ImportFileDoesNotExists, this.mRelativeFilePath);
                MessageBox.Show(message, Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                this.RefreshDrives();
                return;
            }
            // The OK button has no DialogResult of its own, so the dialog only returns OK after
            // the file check passes.
            this.DialogResult = DialogResult.OK;
            this.Close();
        }

        /// <summary>
        /// The list's DoubleClick is wired to the OK handler, so a double-click confirms the
        /// selection.
        /// </summary>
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
            this.Name = "ImportRemovableDiskSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
