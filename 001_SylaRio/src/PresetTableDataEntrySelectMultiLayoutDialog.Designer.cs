namespace SylaRio
{
    partial class PresetTableDataEntrySelectMultiLayoutDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PresetTableDataEntrySelectMultiLayoutDialog));
            this.labelSelectEnableLayouts = new System.Windows.Forms.Label();
            this.labelSelectLayouts = new System.Windows.Forms.Label();
            this.labelDefaultLayout = new System.Windows.Forms.Label();
            this.listViewSelectEnableLayouts = new System.Windows.Forms.ListView();
            this.columnHeaderSelectEnableLayout = new System.Windows.Forms.ColumnHeader();
            this.listViewSelectLayouts = new System.Windows.Forms.ListView();
            this.columnHeaderSelectLayout = new System.Windows.Forms.ColumnHeader();
            this.comboBoxDefaultLauout = new System.Windows.Forms.ComboBox();
            this.checkBoxAllSelectLayouts = new System.Windows.Forms.CheckBox();
            this.buttonOk = new System.Windows.Forms.Button();
            this.buttonAddSelectLayout = new System.Windows.Forms.Button();
            this.buttonLeaveSelectlayout = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelSelectEnableLayouts
            // 
            resources.ApplyResources(this.labelSelectEnableLayouts, "labelSelectEnableLayouts");
            this.labelSelectEnableLayouts.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.labelSelectEnableLayouts.Name = "labelSelectEnableLayouts";
            // 
            // labelSelectLayouts
            // 
            resources.ApplyResources(this.labelSelectLayouts, "labelSelectLayouts");
            this.labelSelectLayouts.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.labelSelectLayouts.Name = "labelSelectLayouts";
            // 
            // labelDefaultLayout
            // 
            resources.ApplyResources(this.labelDefaultLayout, "labelDefaultLayout");
            this.labelDefaultLayout.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.labelDefaultLayout.Name = "labelDefaultLayout";
            // 
            // listViewSelectEnableLayouts
            // 
            resources.ApplyResources(this.listViewSelectEnableLayouts, "listViewSelectEnableLayouts");
            this.listViewSelectEnableLayouts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSelectEnableLayout});
            this.listViewSelectEnableLayouts.FullRowSelect = true;
            this.listViewSelectEnableLayouts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewSelectEnableLayouts.Name = "listViewSelectEnableLayouts";
            this.listViewSelectEnableLayouts.UseCompatibleStateImageBehavior = false;
            this.listViewSelectEnableLayouts.View = System.Windows.Forms.View.Details;
            this.listViewSelectEnableLayouts.DoubleClick += new System.EventHandler(this.listViewSelectEnableLayouts_DoubleClick);
            this.listViewSelectEnableLayouts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewSelectEnableLayouts_KeyDown);
            // 
            // columnHeaderSelectEnableLayout
            // 
            resources.ApplyResources(this.columnHeaderSelectEnableLayout, "columnHeaderSelectEnableLayout");
            // 
            // listViewSelectLayouts
            // 
            resources.ApplyResources(this.listViewSelectLayouts, "listViewSelectLayouts");
            this.listViewSelectLayouts.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderSelectLayout});
            this.listViewSelectLayouts.FullRowSelect = true;
            this.listViewSelectLayouts.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.None;
            this.listViewSelectLayouts.Name = "listViewSelectLayouts";
            this.listViewSelectLayouts.UseCompatibleStateImageBehavior = false;
            this.listViewSelectLayouts.View = System.Windows.Forms.View.Details;
            this.listViewSelectLayouts.DoubleClick += new System.EventHandler(this.listViewSelectLayouts_DoubleClick);
            this.listViewSelectLayouts.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewSelectLayouts_KeyDown);
            // 
            // columnHeaderSelectLayout
            // 
            resources.ApplyResources(this.columnHeaderSelectLayout, "columnHeaderSelectLayout");
            // 
            // comboBoxDefaultLauout
            // 
            resources.ApplyResources(this.comboBoxDefaultLauout, "comboBoxDefaultLauout");
            this.comboBoxDefaultLauout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDefaultLauout.FormattingEnabled = true;
            this.comboBoxDefaultLauout.Name = "comboBoxDefaultLauout";
            this.comboBoxDefaultLauout.TextChanged += new System.EventHandler(this.comboBoxDefaultLauout_TextChanged);
            // 
            // checkBoxAllSelectLayouts
            // 
            resources.ApplyResources(this.checkBoxAllSelectLayouts, "checkBoxAllSelectLayouts");
            this.checkBoxAllSelectLayouts.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.checkBoxAllSelectLayouts.Name = "checkBoxAllSelectLayouts";
            this.checkBoxAllSelectLayouts.UseVisualStyleBackColor = true;
            this.checkBoxAllSelectLayouts.CheckedChanged += new System.EventHandler(this.checkBoxAllSelectLayouts_CheckedChanged);
            // 
            // buttonOk
            // 
            resources.ApplyResources(this.buttonOk, "buttonOk");
            this.buttonOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOk.ForeColor = System.Drawing.Color.Black;
            this.buttonOk.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.buttonOk.Name = "buttonOk";
            this.buttonOk.UseVisualStyleBackColor = true;
            this.buttonOk.Click += new System.EventHandler(this.buttonOk_Click);
            // 
            // buttonAddSelectLayout
            // 
            resources.ApplyResources(this.buttonAddSelectLayout, "buttonAddSelectLayout");
            this.buttonAddSelectLayout.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.buttonAddSelectLayout.Name = "buttonAddSelectLayout";
            this.buttonAddSelectLayout.UseVisualStyleBackColor = true;
            this.buttonAddSelectLayout.Click += new System.EventHandler(this.buttonAddSelectLayout_Click);
            // 
            // buttonLeaveSelectlayout
            // 
            resources.ApplyResources(this.buttonLeaveSelectlayout, "buttonLeaveSelectlayout");
            this.buttonLeaveSelectlayout.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.buttonLeaveSelectlayout.Name = "buttonLeaveSelectlayout";
            this.buttonLeaveSelectlayout.UseVisualStyleBackColor = true;
            this.buttonLeaveSelectlayout.Click += new System.EventHandler(this.buttonLeaveSelectlayout_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageKey = global::SylaRio.Language.Strings.ApplicationCommentFIToolProfessional;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // PresetTableDataEntrySelectMultiLayoutDialog
            // 
            this.AcceptButton = this.buttonOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonLeaveSelectlayout);
            this.Controls.Add(this.buttonAddSelectLayout);
            this.Controls.Add(this.buttonOk);
            this.Controls.Add(this.checkBoxAllSelectLayouts);
            this.Controls.Add(this.comboBoxDefaultLauout);
            this.Controls.Add(this.listViewSelectLayouts);
            this.Controls.Add(this.listViewSelectEnableLayouts);
            this.Controls.Add(this.labelDefaultLayout);
            this.Controls.Add(this.labelSelectLayouts);
            this.Controls.Add(this.labelSelectEnableLayouts);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.KeyPreview = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PresetTableDataEntrySelectMultiLayoutDialog";
            this.ShowIcon = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PresetTableDataEntrySelectMultiLayoutDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.PresetTableDataEntrySelectMultiLayoutDialog_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PresetTableDataEntrySelectMultiLayoutDialog_HelpRequested);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelSelectEnableLayouts;
        private System.Windows.Forms.Label labelSelectLayouts;
        private System.Windows.Forms.Label labelDefaultLayout;
        private System.Windows.Forms.ListView listViewSelectEnableLayouts;
        private System.Windows.Forms.ListView listViewSelectLayouts;
        private System.Windows.Forms.ComboBox comboBoxDefaultLauout;
        private System.Windows.Forms.CheckBox checkBoxAllSelectLayouts;
        private System.Windows.Forms.Button buttonOk;
        private System.Windows.Forms.Button buttonAddSelectLayout;
        private System.Windows.Forms.Button buttonLeaveSelectlayout;
        private System.Windows.Forms.ColumnHeader columnHeaderSelectEnableLayout;
        private System.Windows.Forms.ColumnHeader columnHeaderSelectLayout;
        private System.Windows.Forms.Button buttonCancel;

    }
}
