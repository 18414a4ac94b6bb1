namespace SylaRio
{
    partial class LayoutInputDisplayOptionDialog
    {
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutInputDisplayOptionDialog));
            this.tabControlSetting = new System.Windows.Forms.TabControl();
            this.tabPageMediaImage = new System.Windows.Forms.TabPage();
            this.comboBoxMediaImageDisplayFormat = new System.Windows.Forms.ComboBox();
            this.labelMediaImageDisplayFormat = new System.Windows.Forms.Label();
            this.tabPageMediaMovie = new System.Windows.Forms.TabPage();
            this.checkBoxMediaMoviePlaySound = new System.Windows.Forms.CheckBox();
            this.checkBoxMediaMovieAutoPlay = new System.Windows.Forms.CheckBox();
            this.comboBoxMediaMovieDisplayFormat = new System.Windows.Forms.ComboBox();
            this.labelMediaMovieDisplayFormat = new System.Windows.Forms.Label();
            this.tabPageMediaWeb = new System.Windows.Forms.TabPage();
            this.comboBoxMediaWebDisplayFormat = new System.Windows.Forms.ComboBox();
            this.labelMediaWebDisplayFormat = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.tabControlSetting.SuspendLayout();
            this.tabPageMediaImage.SuspendLayout();
            this.tabPageMediaMovie.SuspendLayout();
            this.tabPageMediaWeb.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlSetting
            // 
            resources.ApplyResources(this.tabControlSetting, "tabControlSetting");
            this.tabControlSetting.Controls.Add(this.tabPageMediaImage);
            this.tabControlSetting.Controls.Add(this.tabPageMediaMovie);
            this.tabControlSetting.Controls.Add(this.tabPageMediaWeb);
            this.tabControlSetting.Name = "tabControlSetting";
            this.tabControlSetting.SelectedIndex = 0;
            // 
            // tabPageMediaImage
            // 
            this.tabPageMediaImage.Controls.Add(this.comboBoxMediaImageDisplayFormat);
            this.tabPageMediaImage.Controls.Add(this.labelMediaImageDisplayFormat);
            resources.ApplyResources(this.tabPageMediaImage, "tabPageMediaImage");
            this.tabPageMediaImage.Name = "tabPageMediaImage";
            this.tabPageMediaImage.UseVisualStyleBackColor = true;
            // 
            // comboBoxMediaImageDisplayFormat
            // 
            resources.ApplyResources(this.comboBoxMediaImageDisplayFormat, "comboBoxMediaImageDisplayFormat");
            this.comboBoxMediaImageDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMediaImageDisplayFormat.FormattingEnabled = true;
            this.comboBoxMediaImageDisplayFormat.Name = "comboBoxMediaImageDisplayFormat";
            // 
            // labelMediaImageDisplayFormat
            // 
            resources.ApplyResources(this.labelMediaImageDisplayFormat, "labelMediaImageDisplayFormat");
            this.labelMediaImageDisplayFormat.Name = "labelMediaImageDisplayFormat";
            // 
            // tabPageMediaMovie
            // 
            this.tabPageMediaMovie.Controls.Add(this.checkBoxMediaMoviePlaySound);
            this.tabPageMediaMovie.Controls.Add(this.checkBoxMediaMovieAutoPlay);
            this.tabPageMediaMovie.Controls.Add(this.comboBoxMediaMovieDisplayFormat);
            this.tabPageMediaMovie.Controls.Add(this.labelMediaMovieDisplayFormat);
            resources.ApplyResources(this.tabPageMediaMovie, "tabPageMediaMovie");
            this.tabPageMediaMovie.Name = "tabPageMediaMovie";
            this.tabPageMediaMovie.UseVisualStyleBackColor = true;
            // 
            // checkBoxMediaMoviePlaySound
            // 
            resources.ApplyResources(this.checkBoxMediaMoviePlaySound, "checkBoxMediaMoviePlaySound");
            this.checkBoxMediaMoviePlaySound.Name = "checkBoxMediaMoviePlaySound";
            this.checkBoxMediaMoviePlaySound.UseVisualStyleBackColor = true;
            // 
            // checkBoxMediaMovieAutoPlay
            // 
            resources.ApplyResources(this.checkBoxMediaMovieAutoPlay, "checkBoxMediaMovieAutoPlay");
            this.checkBoxMediaMovieAutoPlay.Name = "checkBoxMediaMovieAutoPlay";
            this.checkBoxMediaMovieAutoPlay.UseVisualStyleBackColor = true;
            // 
            // comboBoxMediaMovieDisplayFormat
            // 
            resources.ApplyResources(this.comboBoxMediaMovieDisplayFormat, "comboBoxMediaMovieDisplayFormat");
            this.comboBoxMediaMovieDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMediaMovieDisplayFormat.FormattingEnabled = true;
            this.comboBoxMediaMovieDisplayFormat.Name = "comboBoxMediaMovieDisplayFormat";
            // 
            // labelMediaMovieDisplayFormat
            // 
            resources.ApplyResources(this.labelMediaMovieDisplayFormat, "labelMediaMovieDisplayFormat");
            this.labelMediaMovieDisplayFormat.Name = "labelMediaMovieDisplayFormat";
            // 
            // tabPageMediaWeb
            // 
            this.tabPageMediaWeb.Controls.Add(this.comboBoxMediaWebDisplayFormat);
            this.tabPageMediaWeb.Controls.Add(this.labelMediaWebDisplayFormat);
            resources.ApplyResources(this.tabPageMediaWeb, "tabPageMediaWeb");
            this.tabPageMediaWeb.Name = "tabPageMediaWeb";
            this.tabPageMediaWeb.UseVisualStyleBackColor = true;
            // 
            // comboBoxMediaWebDisplayFormat
            // 
            resources.ApplyResources(this.comboBoxMediaWebDisplayFormat, "comboBoxMediaWebDisplayFormat");
            this.comboBoxMediaWebDisplayFormat.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxMediaWebDisplayFormat.FormattingEnabled = true;
            this.comboBoxMediaWebDisplayFormat.Name = "comboBoxMediaWebDisplayFormat";
            // 
            // labelMediaWebDisplayFormat
            // 
            resources.ApplyResources(this.labelMediaWebDisplayFormat, "labelMediaWebDisplayFormat");
            this.labelMediaWebDisplayFormat.Name = "labelMediaWebDisplayFormat";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            this.buttonCancel.Click += new System.EventHandler(this.buttonCancel_Click);
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // LayoutInputDisplayOptionDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControlSetting);
            this.DoubleBuffered = true;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "LayoutInputDisplayOptionDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.LayoutInputDisplayOptionDialog_HelpButtonClicked);
            this.Load += new System.EventHandler(this.LayoutInputDisplayOptionDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.LayoutInputDisplayOptionDialog_HelpRequested);
            this.tabControlSetting.ResumeLayout(false);
            this.tabPageMediaImage.ResumeLayout(false);
            this.tabPageMediaImage.PerformLayout();
            this.tabPageMediaMovie.ResumeLayout(false);
            this.tabPageMediaMovie.PerformLayout();
            this.tabPageMediaWeb.ResumeLayout(false);
            this.tabPageMediaWeb.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.TabControl tabControlSetting;
        private System.Windows.Forms.TabPage tabPageMediaImage;
        private System.Windows.Forms.TabPage tabPageMediaMovie;
        private System.Windows.Forms.TabPage tabPageMediaWeb;
        private System.Windows.Forms.ComboBox comboBoxMediaImageDisplayFormat;
        private System.Windows.Forms.Label labelMediaImageDisplayFormat;
        private System.Windows.Forms.CheckBox checkBoxMediaMoviePlaySound;
        private System.Windows.Forms.CheckBox checkBoxMediaMovieAutoPlay;
        private System.Windows.Forms.ComboBox comboBoxMediaMovieDisplayFormat;
        private System.Windows.Forms.Label labelMediaMovieDisplayFormat;
        private System.Windows.Forms.ComboBox comboBoxMediaWebDisplayFormat;
        private System.Windows.Forms.Label labelMediaWebDisplayFormat;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;

    }
}
