/*
 * Opens a sample project for the target device when the dialog loads and lists layouts from it, so
 * the user can pick one. The constructor fixes the device and the kind of project. The caller sets
 * ProjectFilePath before showing the dialog, because the load handler reads it. After the dialog
 * closes, SelectedLayout returns the highlighted list item, and the OK button is enabled only
 * while an item is selected.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// サンプル プロジェクトのレイアウトから、プロジェクトに取り込むレイアウトを 1 つ選ぶダイアログ。
    /// プリセット テーブルのプロジェクトではプリセット レイアウトを、それ以外ではテンプレートとレイアウトを一覧に出します。
    /// </summary>
    public class SampleImportDialog : Form
    {
        #region フィールド
        private readonly DeviceInfo mDeviceInfo;
        private readonly bool mIsPresetTableProject;
        /// <summary>
        /// Starts empty, and the setter turns null into empty, so the open call gets an empty path
        /// rather than null when no path was set.
        /// </summary>
        private string mProjectFilePath = string.Empty;

        private ListBox listBoxLayouts;
        private Button buttonOK;
        private Button buttonCancel;
        #endregion

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="deviceInfo">取り込み先のプロジェクトのデバイス情報 (サンプルをこのデバイスで開く)</param>
        /// <param name="isPresetTableProject">取り込み先がプリセット テーブルのプロジェクトかどうか</param>
        public SampleImportDialog(DeviceInfo deviceInfo, bool isPresetTableProject)
        {
            this.mDeviceInfo = deviceInfo;
            this.mIsPresetTableProject = isPresetTableProject;
            this.InitializeComponent();
            this.Text = Settings.Default.ApplicationTitle;
        }

        /// <summary>
        /// サンプル プロジェクトのファイル パス
        /// </summary>
        public string ProjectFilePath
        {
            get { return this.mProjectFilePath; }
            set { this.mProjectFilePath = value ?? string.Empty; }
        }

        /// <summary>
        /// 選ばれたサンプルのレイアウト
        /// </summary>
        public ProjectLayout SelectedLayout
        {
            // Every list item is a ProjectLayout, so this is null only when nothing is selected.
            get { return this.listBoxLayouts.SelectedItem as ProjectLayout; }
        }

        /// <summary>
        /// 表示される時に、サンプル プロジェクトを開いてレイアウトを一覧にします。
        /// </summary>
        private void SampleImportDialog_Load(object sender, EventArgs e)
        {
            try
            {
                Project sample = Project.OpenSample(this.mProjectFilePath, Settings.Default.GetProjectUserConfiguration(), this.mDeviceInfo);
                List<ProjectLayout> layouts = new List<ProjectLayout>();
                // Preset table projects list only preset layouts; other projects list templates
                // first, then layouts, in that order.
                if (this.mIsPresetTableProject)
                {
                    layouts.AddRange(sample.PresetLayouts);
                }
                else
                {
                    layouts.AddRange(sample.Templates);
                    layouts.AddRange(sample.Layouts);
                }
                foreach (ProjectLayout layout in layouts)
                {
                    this.listBoxLayouts.Items.Add(layout);
                }
                if (this.listBoxLayouts.Items.Count > 0)
                {
                    this.listBoxLayouts.SelectedIndex = 0;
                }
            }
            catch (Exception ex)
            {
                // The error is shown and the dialog stays open; selecting index 0 is the last step
                // of the try block, so a failure before it leaves OK disabled below.
                MessageBox.Show(ex.Message, Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            // Set explicitly because SelectedIndexChanged does not fire when the list stays empty.
            this.buttonOK.Enabled = this.listBoxLayouts.SelectedIndex >= 0;
        }

        private void listBoxLayouts_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = this.listBoxLayouts.SelectedIndex >= 0;
        }

        private void listBoxLayouts_DoubleClick(object sender, EventArgs e)
        {
            // Double-clicking confirms like OK, but only on an item; setting DialogResult closes
            // the modal dialog.
            if (this.listBoxLayouts.SelectedIndex >= 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        /// <summary>
        /// The OK and Cancel buttons carry DialogResult values, so clicking either closes the modal
        /// dialog without a click handler; Load is wired last so that it fills the list when the
        /// dialog is first shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.listBoxLayouts = new ListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.listBoxLayouts.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxLayouts.Location = new Point(12, 12);
            this.listBoxLayouts.Name = "listBoxLayouts";
            this.listBoxLayouts.Size = new Size(360, 212);
            this.listBoxLayouts.TabIndex = 0;
            this.listBoxLayouts.SelectedIndexChanged += new EventHandler(this.listBoxLayouts_SelectedIndexChanged);
            this.listBoxLayouts.DoubleClick += new EventHandler(this.listBoxLayouts_DoubleClick);
            this.buttonOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonOK.DialogResult = DialogResult.OK;
            this.buttonOK.Location = new Point(196, 234);
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Size = new Size(85, 25);
            this.buttonOK.TabIndex = 1;
            this.buttonOK.Text = Strings.ButtonOk;
            this.buttonCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.buttonCancel.DialogResult = DialogResult.Cancel;
            this.buttonCancel.Location = new Point(287, 234);
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.Size = new Size(85, 25);
            this.buttonCancel.TabIndex = 2;
            this.buttonCancel.Text = DialogResult.Cancel.ToString();
            this.AcceptButton = this.buttonOK;
            this.CancelButton = this.buttonCancel;
            this.ClientSize = new Size(384, 271);
            this.Controls.AddRange(new Control[] { this.listBoxLayouts, this.buttonOK, this.buttonCancel });
            this.MinimizeBox = false;
            this.Name = "SampleImportDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.Load += new EventHandler(this.SampleImportDialog_Load);
            this.ResumeLayout(false);
        }
    }
}
