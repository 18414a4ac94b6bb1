using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using DalleTro.Projects;
using SylaRio.Language;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// 他のプロジェクトの部品 (レイアウト、テンプレート、テーブル、グラフィック、外字など) から、
    /// 追加する部品を 1 つ選ぶダイアログ。指定された型の部品だけを一覧に出します。
    /// </summary>
    public class ProjectItemSelectionDialog : Form
    {
        private ListBox listBoxItems;
        private Button buttonOK;
        private Button buttonCancel;

        /// <summary>
        /// ダイアログを初期化します。
        /// </summary>
        /// <param name="project">部品を持つプロジェクト</param>
        /// <param name="allowedTypes">選べる部品の型</param>
        public ProjectItemSelectionDialog(Project project, IList<Type> allowedTypes)
        {
            this.InitializeComponent();
            this.Text = Settings.Default.ApplicationTitle;
            // The list shows items grouped in this collection order.
            IEnumerable[] collections = new IEnumerable[] {
                project.PresetLayouts, project.Templates, project.Layouts, project.Tables, project.Graphics, project.ExChars };
            foreach (IEnumerable collection in collections)
            {
                if (collection == null)
                {
                    continue;
                }
                // Each element is cast to ProjectBase. The match uses the exact runtime type, so
                // subclasses of an allowed type are left out.
                foreach (ProjectBase item in collection)
                {
                    if (item != null && allowedTypes.Contains(item.GetType()))
                    {
                        this.listBoxItems.Items.Add(item);
                    }
                }
            }
            if (this.listBoxItems.Items.Count > 0)
            {
                this.listBoxItems.SelectedIndex = 0;
            }
            // OK stays disabled when no item matches the allowed types.
            this.buttonOK.Enabled = this.listBoxItems.SelectedIndex >= 0;
        }

        /// <summary>
        /// 選ばれた部品
        /// </summary>
        public ProjectBase SelectedProjectItem
        {
            get { return this.listBoxItems.SelectedItem as ProjectBase; }
        }

        private void listBoxItems_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.buttonOK.Enabled = this.listBoxItems.SelectedIndex >= 0;
        }

        /// <summary>
        /// Setting DialogResult closes a modal dialog. A double-click with nothing selected is
        /// ignored.
        /// </summary>
        private void listBoxItems_DoubleClick(object sender, EventArgs e)
        {
            if (this.listBoxItems.SelectedIndex >= 0)
            {
                this.DialogResult = DialogResult.OK;
            }
        }

        private void InitializeComponent()
        {
            this.listBoxItems = new ListBox();
            this.buttonOK = new Button();
            this.buttonCancel = new Button();
            this.SuspendLayout();
            this.listBoxItems.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            this.listBoxItems.Location = new Point(12, 12);
            this.listBoxItems.Name = "listBoxItems";
            this.listBoxItems.Size = new Size(360, 212);
            this.listBoxItems.TabIndex = 0;
            this.listBoxItems.SelectedIndexChanged += new EventHandler(this.listBoxItems_SelectedIndexChanged);
            this.listBoxItems.DoubleClick += new EventHandler(this.listBoxItems_DoubleClick);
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
            this.Controls.AddRange(new Control[] { this.listBoxItems, this.buttonOK, this.buttonCancel });
            this.MinimizeBox = false;
            this.Name = "ProjectItemSelectionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = FormStartPosition.CenterParent;
            this.ResumeLayout(false);
        }
    }
}
