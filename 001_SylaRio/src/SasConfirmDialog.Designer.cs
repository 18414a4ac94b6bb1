namespace SylaRio
{
    partial class SasConfirmDialog
    {
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SasConfirmDialog));
            this.groupBoxAdvanced = new System.Windows.Forms.GroupBox();
            this.textBoxSasGroup = new System.Windows.Forms.TextBox();
            this.labelSasGroup = new System.Windows.Forms.Label();
            this.labelSasFileName = new System.Windows.Forms.Label();
            this.textBoxSasFileName = new System.Windows.Forms.TextBox();
            this.labelSasFolder = new System.Windows.Forms.Label();
            this.textBoxSasFolder = new System.Windows.Forms.TextBox();
            this.textBoxLoginId = new System.Windows.Forms.TextBox();
            this.labelLoginId = new System.Windows.Forms.Label();
            this.textBoxCompanyId = new System.Windows.Forms.TextBox();
            this.labelCompanyId = new System.Windows.Forms.Label();
            this.textBoxAddress = new System.Windows.Forms.TextBox();
            this.labelAddress = new System.Windows.Forms.Label();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.checkBoxIsUseReceiveFileNotifications = new System.Windows.Forms.CheckBox();
            this.radioButtonForcedUpdate = new System.Windows.Forms.RadioButton();
            this.radioButtonOptionalUpdate = new System.Windows.Forms.RadioButton();
            this.checkBoxIsEnablePushTimingDate = new System.Windows.Forms.CheckBox();
            this.dateTimePickerHHMMSS = new System.Windows.Forms.DateTimePicker();
            this.dateTimePickerYYYYMMDD = new System.Windows.Forms.DateTimePicker();
            this.groupBoxSettingsPushDelivery = new System.Windows.Forms.GroupBox();
            this.labelProFileName = new System.Windows.Forms.Label();
            this.textBoxProFileName = new System.Windows.Forms.TextBox();
            this.groupBoxAdvanced.SuspendLayout();
            this.groupBoxSettingsPushDelivery.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAdvanced
            // 
            this.groupBoxAdvanced.Controls.Add(this.textBoxSasGroup);
            this.groupBoxAdvanced.Controls.Add(this.labelSasGroup);
            this.groupBoxAdvanced.Controls.Add(this.labelSasFileName);
            this.groupBoxAdvanced.Controls.Add(this.textBoxSasFileName);
            this.groupBoxAdvanced.Controls.Add(this.labelSasFolder);
            this.groupBoxAdvanced.Controls.Add(this.textBoxSasFolder);
            resources.ApplyResources(this.groupBoxAdvanced, "groupBoxAdvanced");
            this.groupBoxAdvanced.Name = "groupBoxAdvanced";
            this.groupBoxAdvanced.TabStop = false;
            // 
            // textBoxSasGroup
            // 
            resources.ApplyResources(this.textBoxSasGroup, "textBoxSasGroup");
            this.textBoxSasGroup.Name = "textBoxSasGroup";
            this.textBoxSasGroup.ReadOnly = true;
            // 
            // labelSasGroup
            // 
            resources.ApplyResources(this.labelSasGroup, "labelSasGroup");
            this.labelSasGroup.Name = "labelSasGroup";
            // 
            // labelSasFileName
            // 
            resources.ApplyResources(this.labelSasFileName, "labelSasFileName");
            this.labelSasFileName.Name = "labelSasFileName";
            // 
            // textBoxSasFileName
            // 
            resources.ApplyResources(this.textBoxSasFileName, "textBoxSasFileName");
            this.textBoxSasFileName.Name = "textBoxSasFileName";
            this.textBoxSasFileName.TextChanged += new System.EventHandler(this.textBoxSasFileName_TextChanged);
            // 
            // labelSasFolder
            // 
            resources.ApplyResources(this.labelSasFolder, "labelSasFolder");
            this.labelSasFolder.Name = "labelSasFolder";
            // 
            // textBoxSasFolder
            // 
            resources.ApplyResources(this.textBoxSasFolder, "textBoxSasFolder");
            this.textBoxSasFolder.Name = "textBoxSasFolder";
            this.textBoxSasFolder.ReadOnly = true;
            // 
            // textBoxLoginId
            // 
            resources.ApplyResources(this.textBoxLoginId, "textBoxLoginId");
            this.textBoxLoginId.Name = "textBoxLoginId";
            this.textBoxLoginId.ReadOnly = true;
            // 
            // labelLoginId
            // 
            resources.ApplyResources(this.labelLoginId, "labelLoginId");
            this.labelLoginId.Name = "labelLoginId";
            // 
            // textBoxCompanyId
            // 
            resources.ApplyResources(this.textBoxCompanyId, "textBoxCompanyId");
            this.textBoxCompanyId.Name = "textBoxCompanyId";
            this.textBoxCompanyId.ReadOnly = true;
            // 
            // labelCompanyId
            // 
            resources.ApplyResources(this.labelCompanyId, "labelCompanyId");
            this.labelCompanyId.Name = "labelCompanyId";
            // 
            // textBoxAddress
            // 
            resources.ApplyResources(this.textBoxAddress, "textBoxAddress");
            this.textBoxAddress.Name = "textBoxAddress";
            this.textBoxAddress.ReadOnly = true;
            // 
            // labelAddress
            // 
            resources.ApplyResources(this.labelAddress, "labelAddress");
            this.labelAddress.Name = "labelAddress";
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // checkBoxIsUseReceiveFileNotifications
            // 
            resources.ApplyResources(this.checkBoxIsUseReceiveFileNotifications, "checkBoxIsUseReceiveFileNotifications");
            this.checkBoxIsUseReceiveFileNotifications.Name = "checkBoxIsUseReceiveFileNotifications";
            this.checkBoxIsUseReceiveFileNotifications.UseVisualStyleBackColor = true;
            this.checkBoxIsUseReceiveFileNotifications.CheckedChanged += new System.EventHandler(this.checkBoxIsUseReceiveFileNotifications_CheckedChanged);
            // 
            // radioButtonForcedUpdate
            // 
            resources.ApplyResources(this.radioButtonForcedUpdate, "radioButtonForcedUpdate");
            this.radioButtonForcedUpdate.Name = "radioButtonForcedUpdate";
            this.radioButtonForcedUpdate.TabStop = true;
            this.radioButtonForcedUpdate.UseVisualStyleBackColor = true;
            this.radioButtonForcedUpdate.CheckedChanged += new System.EventHandler(this.radioButtonFileNotificationType_CheckedChanged);
            // 
            // radioButtonOptionalUpdate
            // 
            resources.ApplyResources(this.radioButtonOptionalUpdate, "radioButtonOptionalUpdate");
            this.radioButtonOptionalUpdate.Name = "radioButtonOptionalUpdate";
            this.radioButtonOptionalUpdate.TabStop = true;
            this.radioButtonOptionalUpdate.UseVisualStyleBackColor = true;
            this.radioButtonOptionalUpdate.CheckedChanged += new System.EventHandler(this.radioButtonFileNotificationType_CheckedChanged);
            // 
            // checkBoxIsEnablePushTimingDate
            // 
            resources.ApplyResources(this.checkBoxIsEnablePushTimingDate, "checkBoxIsEnablePushTimingDate");
            this.checkBoxIsEnablePushTimingDate.Name = "checkBoxIsEnablePushTimingDate";
            this.checkBoxIsEnablePushTimingDate.UseVisualStyleBackColor = true;
            this.checkBoxIsEnablePushTimingDate.CheckedChanged += new System.EventHandler(this.checkBoxIsEnablePushTimingDate_CheckedChanged);
            // 
            // dateTimePickerHHMMSS
            // 
            resources.ApplyResources(this.dateTimePickerHHMMSS, "dateTimePickerHHMMSS");
            this.dateTimePickerHHMMSS.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.dateTimePickerHHMMSS.Name = "dateTimePickerHHMMSS";
            this.dateTimePickerHHMMSS.ShowUpDown = true;
            this.dateTimePickerHHMMSS.Value = new System.DateTime(2020, 8, 28, 0, 0, 0, 0);
            this.dateTimePickerHHMMSS.ValueChanged += new System.EventHandler(this.PushTimingDate_ValueChanged);
            // 
            // dateTimePickerYYYYMMDD
            // 
            resources.ApplyResources(this.dateTimePickerYYYYMMDD, "dateTimePickerYYYYMMDD");
            this.dateTimePickerYYYYMMDD.Name = "dateTimePickerYYYYMMDD";
            this.dateTimePickerYYYYMMDD.ValueChanged += new System.EventHandler(this.PushTimingDate_ValueChanged);
            // 
            // groupBoxSettingsPushDelivery
            // 
            this.groupBoxSettingsPushDelivery.Controls.Add(this.checkBoxIsUseReceiveFileNotifications);
            this.groupBoxSettingsPushDelivery.Controls.Add(this.dateTimePickerHHMMSS);
            this.groupBoxSettingsPushDelivery.Controls.Add(this.radioButtonForcedUpdate);
            this.groupBoxSettingsPushDelivery.Controls.Add(this.dateTimePickerYYYYMMDD);
            this.groupBoxSettingsPushDelivery.Controls.Add(this.radioButtonOptionalUpdate);
            this.groupBoxSettingsPushDelivery.Controls.Add(this.checkBoxIsEnablePushTimingDate);
            resources.ApplyResources(this.groupBoxSettingsPushDelivery, "groupBoxSettingsPushDelivery");
            this.groupBoxSettingsPushDelivery.Name = "groupBoxSettingsPushDelivery";
            this.groupBoxSettingsPushDelivery.TabStop = false;
            // 
            // labelProFileName
            // 
            resources.ApplyResources(this.labelProFileName, "labelProFileName");
            this.labelProFileName.Name = "labelProFileName";
            // 
            // textBoxProFileName
            // 
            resources.ApplyResources(this.textBoxProFileName, "textBoxProFileName");
            this.textBoxProFileName.Name = "textBoxProFileName";
            this.textBoxProFileName.ReadOnly = true;
            // 
            // SasConfirmDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.textBoxProFileName);
            this.Controls.Add(this.labelProFileName);
            this.Controls.Add(this.groupBoxSettingsPushDelivery);
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.groupBoxAdvanced);
            this.Controls.Add(this.textBoxLoginId);
            this.Controls.Add(this.labelLoginId);
            this.Controls.Add(this.textBoxCompanyId);
            this.Controls.Add(this.labelCompanyId);
            this.Controls.Add(this.textBoxAddress);
            this.Controls.Add(this.labelAddress);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SasConfirmDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.SasConfirmDialog_HelpButtonClicked);
            this.Load += new System.EventHandler(this.SasConfirmDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.SasConfirmDialog_HelpRequested);
            this.groupBoxAdvanced.ResumeLayout(false);
            this.groupBoxAdvanced.PerformLayout();
            this.groupBoxSettingsPushDelivery.ResumeLayout(false);
            this.groupBoxSettingsPushDelivery.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxAdvanced;
        private System.Windows.Forms.Label labelSasFileName;
        private System.Windows.Forms.TextBox textBoxSasFileName;
        private System.Windows.Forms.Label labelSasFolder;
        private System.Windows.Forms.TextBox textBoxSasFolder;
        private System.Windows.Forms.TextBox textBoxLoginId;
        private System.Windows.Forms.Label labelLoginId;
        private System.Windows.Forms.TextBox textBoxCompanyId;
        private System.Windows.Forms.Label labelCompanyId;
        private System.Windows.Forms.TextBox textBoxAddress;
        private System.Windows.Forms.Label labelAddress;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.CheckBox checkBoxIsUseReceiveFileNotifications;
        private System.Windows.Forms.RadioButton radioButtonForcedUpdate;
        private System.Windows.Forms.RadioButton radioButtonOptionalUpdate;
        private System.Windows.Forms.CheckBox checkBoxIsEnablePushTimingDate;
        private System.Windows.Forms.DateTimePicker dateTimePickerHHMMSS;
        private System.Windows.Forms.DateTimePicker dateTimePickerYYYYMMDD;
        private System.Windows.Forms.GroupBox groupBoxSettingsPushDelivery;
        private System.Windows.Forms.TextBox textBoxSasGroup;
        private System.Windows.Forms.Label labelSasGroup;
        private System.Windows.Forms.Label labelProFileName;
        private System.Windows.Forms.TextBox textBoxProFileName;
    }
}
