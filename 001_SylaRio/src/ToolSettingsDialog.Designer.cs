namespace SylaRio
{
    partial class ToolSettingsDialog
    {
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ToolSettingsDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.tabControlToolSettings = new System.Windows.Forms.TabControl();
            this.tabPageRate = new System.Windows.Forms.TabPage();
            this.labelTaxRateUnit2 = new System.Windows.Forms.Label();
            this.labelTaxRateTitle2 = new System.Windows.Forms.Label();
            this.numericUpDownTaxRate2 = new System.Windows.Forms.NumericUpDown();
            this.labelUpgradeTaxRateDescription = new System.Windows.Forms.Label();
            this.labelTaxRateUnit = new System.Windows.Forms.Label();
            this.labelTaxRateTitle = new System.Windows.Forms.Label();
            this.numericUpDownTaxRate = new System.Windows.Forms.NumericUpDown();
            this.tabPagePrinter = new System.Windows.Forms.TabPage();
            this.flowLayoutPanelPrinterSetting = new System.Windows.Forms.FlowLayoutPanel();
            this.labelEnabledPrinter = new System.Windows.Forms.Label();
            this.checkBoxAllPrinter = new System.Windows.Forms.CheckBox();
            this.checkBoxJapan = new System.Windows.Forms.CheckBox();
            this.checkBoxInternational = new System.Windows.Forms.CheckBox();
            this.tabPageLanguage = new System.Windows.Forms.TabPage();
            this.comboBoxLanguage = new System.Windows.Forms.ComboBox();
            this.tabPageOption = new System.Windows.Forms.TabPage();
            this.buttonAdministratorPasswordSettings = new System.Windows.Forms.Button();
            this.checkBoxUseMediaDisplay = new System.Windows.Forms.CheckBox();
            this.checkBoxUseExpandedFunctionMenu = new System.Windows.Forms.CheckBox();
            this.checkBoxOutPutReletiveProjectFiles = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectPresetLayout = new System.Windows.Forms.CheckBox();
            this.buttonShowAllMessages = new System.Windows.Forms.Button();
            this.checkBoxAvailableExternalDataImport = new System.Windows.Forms.CheckBox();
            this.checkBoxSaveBackup = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowToSaveNonArchiveProject = new System.Windows.Forms.CheckBox();
            this.buttonEra = new System.Windows.Forms.Button();
            this.checkBoxShowPropertyWindow = new System.Windows.Forms.CheckBox();
            this.checkBoxAllowToReferPrinterNo = new System.Windows.Forms.CheckBox();
            this.checkBoxUseWindowsFont = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectLayout = new System.Windows.Forms.CheckBox();
            this.tabPageCurrencySymbol = new System.Windows.Forms.TabPage();
            this.dataGridViewCurrencySymbol = new System.Windows.Forms.DataGridView();
            this.dataGridViewCheckBoxColumnSelection = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.dataGridViewTextBoxColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabPageFtpServer = new System.Windows.Forms.TabPage();
            this.comboBoxToolFtpTransferMode = new System.Windows.Forms.ComboBox();
            this.labelToolFtpTransferMode = new System.Windows.Forms.Label();
            this.checkBoxFtpServerEnableSsl = new System.Windows.Forms.CheckBox();
            this.textBoxFtpServerUserName = new System.Windows.Forms.TextBox();
            this.labelFtpServerUserName = new System.Windows.Forms.Label();
            this.textBoxFtpServerAddress = new System.Windows.Forms.TextBox();
            this.labelFtpServerAddress = new System.Windows.Forms.Label();
            this.tabPageSas = new System.Windows.Forms.TabPage();
            this.groupBoxSasAdvancedSettings = new System.Windows.Forms.GroupBox();
            this.textBoxSasGroup = new System.Windows.Forms.TextBox();
            this.labelSasGroup = new System.Windows.Forms.Label();
            this.textBoxSasFolder = new System.Windows.Forms.TextBox();
            this.labelSasFolder = new System.Windows.Forms.Label();
            this.textBoxSasLoginId = new System.Windows.Forms.TextBox();
            this.labelSasLoginId = new System.Windows.Forms.Label();
            this.textBoxSasCompanyId = new System.Windows.Forms.TextBox();
            this.labelSasCompanyId = new System.Windows.Forms.Label();
            this.textBoxSasAddress = new System.Windows.Forms.TextBox();
            this.labelSasAddress = new System.Windows.Forms.Label();
            this.tabPageTransferProFile = new System.Windows.Forms.TabPage();
            this.listViewProFile = new System.Windows.Forms.ListView();
            this.columnHeaderNo = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderProFileName = new System.Windows.Forms.ColumnHeader();
            this.columnHeaderTransferType = new System.Windows.Forms.ColumnHeader();
            this.buttonMoveDown = new System.Windows.Forms.Button();
            this.buttonMoveUp = new System.Windows.Forms.Button();
            this.contextMenuStripNoSelecttion = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemTELRIVIAAppStorage = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemFTPServer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDeviceAndDrive = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImport = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExport = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripSelectTransferProFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemCopyNew = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonEdit = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tabControlToolSettings.SuspendLayout();
            this.tabPageRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate)).BeginInit();
            this.tabPagePrinter.SuspendLayout();
            this.flowLayoutPanelPrinterSetting.SuspendLayout();
            this.tabPageLanguage.SuspendLayout();
            this.tabPageOption.SuspendLayout();
            this.tabPageCurrencySymbol.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCurrencySymbol)).BeginInit();
            this.tabPageFtpServer.SuspendLayout();
            this.tabPageSas.SuspendLayout();
            this.groupBoxSasAdvancedSettings.SuspendLayout();
            this.tabPageTransferProFile.SuspendLayout();
            this.contextMenuStripNoSelecttion.SuspendLayout();
            this.contextMenuStripSelectTransferProFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // tabControlToolSettings
            // 
            resources.ApplyResources(this.tabControlToolSettings, "tabControlToolSettings");
            this.tabControlToolSettings.Controls.Add(this.tabPageRate);
            this.tabControlToolSettings.Controls.Add(this.tabPagePrinter);
            this.tabControlToolSettings.Controls.Add(this.tabPageLanguage);
            this.tabControlToolSettings.Controls.Add(this.tabPageOption);
            this.tabControlToolSettings.Controls.Add(this.tabPageCurrencySymbol);
            this.tabControlToolSettings.Controls.Add(this.tabPageFtpServer);
            this.tabControlToolSettings.Controls.Add(this.tabPageSas);
            this.tabControlToolSettings.Controls.Add(this.tabPageTransferProFile);
            // The pages set ImageKey, which throws under Mono while the tab control has no ImageList.
            this.tabControlToolSettings.ImageList = new System.Windows.Forms.ImageList(this.components);
            this.tabControlToolSettings.Multiline = true;
            this.tabControlToolSettings.Name = "tabControlToolSettings";
            this.tabControlToolSettings.SelectedIndex = 0;
            this.tabControlToolSettings.Selecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlToolSettings_Selecting);
            this.tabControlToolSettings.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlToolSettings_Selected);
            // 
            // tabPageRate
            // 
            resources.ApplyResources(this.tabPageRate, "tabPageRate");
            this.tabPageRate.Controls.Add(this.labelTaxRateUnit2);
            this.tabPageRate.Controls.Add(this.labelTaxRateTitle2);
            this.tabPageRate.Controls.Add(this.numericUpDownTaxRate2);
            this.tabPageRate.Controls.Add(this.labelUpgradeTaxRateDescription);
            this.tabPageRate.Controls.Add(this.labelTaxRateUnit);
            this.tabPageRate.Controls.Add(this.labelTaxRateTitle);
            this.tabPageRate.Controls.Add(this.numericUpDownTaxRate);
            this.tabPageRate.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageRate.Name = "tabPageRate";
            this.tabPageRate.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageRate.UseVisualStyleBackColor = true;
            // 
            // labelTaxRateUnit2
            // 
            resources.ApplyResources(this.labelTaxRateUnit2, "labelTaxRateUnit2");
            this.labelTaxRateUnit2.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelTaxRateUnit2.Name = "labelTaxRateUnit2";
            // 
            // labelTaxRateTitle2
            // 
            resources.ApplyResources(this.labelTaxRateTitle2, "labelTaxRateTitle2");
            this.labelTaxRateTitle2.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelTaxRateTitle2.Name = "labelTaxRateTitle2";
            // 
            // numericUpDownTaxRate2
            // 
            resources.ApplyResources(this.numericUpDownTaxRate2, "numericUpDownTaxRate2");
            this.numericUpDownTaxRate2.Name = "numericUpDownTaxRate2";
            // 
            // labelUpgradeTaxRateDescription
            // 
            resources.ApplyResources(this.labelUpgradeTaxRateDescription, "labelUpgradeTaxRateDescription");
            this.labelUpgradeTaxRateDescription.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelUpgradeTaxRateDescription.Name = "labelUpgradeTaxRateDescription";
            // 
            // labelTaxRateUnit
            // 
            resources.ApplyResources(this.labelTaxRateUnit, "labelTaxRateUnit");
            this.labelTaxRateUnit.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelTaxRateUnit.Name = "labelTaxRateUnit";
            // 
            // labelTaxRateTitle
            // 
            resources.ApplyResources(this.labelTaxRateTitle, "labelTaxRateTitle");
            this.labelTaxRateTitle.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelTaxRateTitle.Name = "labelTaxRateTitle";
            // 
            // numericUpDownTaxRate
            // 
            resources.ApplyResources(this.numericUpDownTaxRate, "numericUpDownTaxRate");
            this.numericUpDownTaxRate.Name = "numericUpDownTaxRate";
            this.numericUpDownTaxRate.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // tabPagePrinter
            // 
            resources.ApplyResources(this.tabPagePrinter, "tabPagePrinter");
            this.tabPagePrinter.Controls.Add(this.flowLayoutPanelPrinterSetting);
            this.tabPagePrinter.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPagePrinter.Name = "tabPagePrinter";
            this.tabPagePrinter.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPagePrinter.UseVisualStyleBackColor = true;
            // 
            // flowLayoutPanelPrinterSetting
            // 
            resources.ApplyResources(this.flowLayoutPanelPrinterSetting, "flowLayoutPanelPrinterSetting");
            this.flowLayoutPanelPrinterSetting.Controls.Add(this.labelEnabledPrinter);
            this.flowLayoutPanelPrinterSetting.Controls.Add(this.checkBoxAllPrinter);
            this.flowLayoutPanelPrinterSetting.Controls.Add(this.checkBoxJapan);
            this.flowLayoutPanelPrinterSetting.Controls.Add(this.checkBoxInternational);
            this.flowLayoutPanelPrinterSetting.Name = "flowLayoutPanelPrinterSetting";
            // 
            // labelEnabledPrinter
            // 
            resources.ApplyResources(this.labelEnabledPrinter, "labelEnabledPrinter");
            this.labelEnabledPrinter.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelEnabledPrinter.Name = "labelEnabledPrinter";
            // 
            // checkBoxAllPrinter
            // 
            resources.ApplyResources(this.checkBoxAllPrinter, "checkBoxAllPrinter");
            this.checkBoxAllPrinter.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBoxAllPrinter.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxAllPrinter.Name = "checkBoxAllPrinter";
            this.checkBoxAllPrinter.UseVisualStyleBackColor = true;
            // 
            // checkBoxJapan
            // 
            resources.ApplyResources(this.checkBoxJapan, "checkBoxJapan");
            this.checkBoxJapan.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxJapan.Name = "checkBoxJapan";
            this.checkBoxJapan.UseVisualStyleBackColor = true;
            // 
            // checkBoxInternational
            // 
            resources.ApplyResources(this.checkBoxInternational, "checkBoxInternational");
            this.checkBoxInternational.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxInternational.Name = "checkBoxInternational";
            this.checkBoxInternational.UseVisualStyleBackColor = true;
            // 
            // tabPageLanguage
            // 
            resources.ApplyResources(this.tabPageLanguage, "tabPageLanguage");
            this.tabPageLanguage.Controls.Add(this.comboBoxLanguage);
            this.tabPageLanguage.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageLanguage.Name = "tabPageLanguage";
            this.tabPageLanguage.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageLanguage.UseVisualStyleBackColor = true;
            // 
            // comboBoxLanguage
            // 
            resources.ApplyResources(this.comboBoxLanguage, "comboBoxLanguage");
            this.comboBoxLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLanguage.FormattingEnabled = true;
            this.comboBoxLanguage.Name = "comboBoxLanguage";
            this.comboBoxLanguage.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLanguage_SelectionChangeCommitted);
            // 
            // tabPageOption
            // 
            resources.ApplyResources(this.tabPageOption, "tabPageOption");
            this.tabPageOption.Controls.Add(this.buttonAdministratorPasswordSettings);
            this.tabPageOption.Controls.Add(this.checkBoxUseMediaDisplay);
            this.tabPageOption.Controls.Add(this.checkBoxUseExpandedFunctionMenu);
            this.tabPageOption.Controls.Add(this.checkBoxOutPutReletiveProjectFiles);
            this.tabPageOption.Controls.Add(this.checkBoxSelectPresetLayout);
            this.tabPageOption.Controls.Add(this.buttonShowAllMessages);
            this.tabPageOption.Controls.Add(this.checkBoxAvailableExternalDataImport);
            this.tabPageOption.Controls.Add(this.checkBoxSaveBackup);
            this.tabPageOption.Controls.Add(this.checkBoxAllowToSaveNonArchiveProject);
            this.tabPageOption.Controls.Add(this.buttonEra);
            this.tabPageOption.Controls.Add(this.checkBoxShowPropertyWindow);
            this.tabPageOption.Controls.Add(this.checkBoxAllowToReferPrinterNo);
            this.tabPageOption.Controls.Add(this.checkBoxUseWindowsFont);
            this.tabPageOption.Controls.Add(this.checkBoxSelectLayout);
            this.tabPageOption.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageOption.Name = "tabPageOption";
            this.tabPageOption.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageOption.UseVisualStyleBackColor = true;
            // 
            // buttonAdministratorPasswordSettings
            // 
            resources.ApplyResources(this.buttonAdministratorPasswordSettings, "buttonAdministratorPasswordSettings");
            this.buttonAdministratorPasswordSettings.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonAdministratorPasswordSettings.Name = "buttonAdministratorPasswordSettings";
            this.buttonAdministratorPasswordSettings.UseVisualStyleBackColor = true;
            this.buttonAdministratorPasswordSettings.Click += new System.EventHandler(this.buttonAdministratorPasswordSettings_Click);
            // 
            // checkBoxUseMediaDisplay
            // 
            resources.ApplyResources(this.checkBoxUseMediaDisplay, "checkBoxUseMediaDisplay");
            this.checkBoxUseMediaDisplay.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxUseMediaDisplay.Name = "checkBoxUseMediaDisplay";
            this.checkBoxUseMediaDisplay.UseVisualStyleBackColor = true;
            this.checkBoxUseMediaDisplay.CheckedChanged += new System.EventHandler(this.checkBoxUseMediaDisplay_CheckedChanged);
            // 
            // checkBoxUseExpandedFunctionMenu
            // 
            resources.ApplyResources(this.checkBoxUseExpandedFunctionMenu, "checkBoxUseExpandedFunctionMenu");
            this.checkBoxUseExpandedFunctionMenu.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxUseExpandedFunctionMenu.Name = "checkBoxUseExpandedFunctionMenu";
            this.checkBoxUseExpandedFunctionMenu.UseVisualStyleBackColor = true;
            // 
            // checkBoxOutPutReletiveProjectFiles
            // 
            resources.ApplyResources(this.checkBoxOutPutReletiveProjectFiles, "checkBoxOutPutReletiveProjectFiles");
            this.checkBoxOutPutReletiveProjectFiles.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxOutPutReletiveProjectFiles.Name = "checkBoxOutPutReletiveProjectFiles";
            this.checkBoxOutPutReletiveProjectFiles.UseVisualStyleBackColor = true;
            // 
            // checkBoxSelectPresetLayout
            // 
            resources.ApplyResources(this.checkBoxSelectPresetLayout, "checkBoxSelectPresetLayout");
            this.checkBoxSelectPresetLayout.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxSelectPresetLayout.Name = "checkBoxSelectPresetLayout";
            this.checkBoxSelectPresetLayout.UseVisualStyleBackColor = true;
            this.checkBoxSelectPresetLayout.CheckedChanged += new System.EventHandler(this.checkBoxSelectPresetLayout_CheckedChanged);
            // 
            // buttonShowAllMessages
            // 
            resources.ApplyResources(this.buttonShowAllMessages, "buttonShowAllMessages");
            this.buttonShowAllMessages.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonShowAllMessages.Name = "buttonShowAllMessages";
            this.buttonShowAllMessages.UseVisualStyleBackColor = true;
            this.buttonShowAllMessages.Click += new System.EventHandler(this.buttonShowAllMessages_Click);
            // 
            // checkBoxAvailableExternalDataImport
            // 
            resources.ApplyResources(this.checkBoxAvailableExternalDataImport, "checkBoxAvailableExternalDataImport");
            this.checkBoxAvailableExternalDataImport.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxAvailableExternalDataImport.Name = "checkBoxAvailableExternalDataImport";
            this.checkBoxAvailableExternalDataImport.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveBackup
            // 
            resources.ApplyResources(this.checkBoxSaveBackup, "checkBoxSaveBackup");
            this.checkBoxSaveBackup.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxSaveBackup.Name = "checkBoxSaveBackup";
            this.checkBoxSaveBackup.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowToSaveNonArchiveProject
            // 
            resources.ApplyResources(this.checkBoxAllowToSaveNonArchiveProject, "checkBoxAllowToSaveNonArchiveProject");
            this.checkBoxAllowToSaveNonArchiveProject.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxAllowToSaveNonArchiveProject.Name = "checkBoxAllowToSaveNonArchiveProject";
            this.checkBoxAllowToSaveNonArchiveProject.UseVisualStyleBackColor = true;
            // 
            // buttonEra
            // 
            resources.ApplyResources(this.buttonEra, "buttonEra");
            this.buttonEra.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonEra.Name = "buttonEra";
            this.buttonEra.UseVisualStyleBackColor = true;
            this.buttonEra.Click += new System.EventHandler(this.buttonEra_Click);
            // 
            // checkBoxShowPropertyWindow
            // 
            resources.ApplyResources(this.checkBoxShowPropertyWindow, "checkBoxShowPropertyWindow");
            this.checkBoxShowPropertyWindow.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxShowPropertyWindow.Name = "checkBoxShowPropertyWindow";
            this.checkBoxShowPropertyWindow.UseVisualStyleBackColor = true;
            // 
            // checkBoxAllowToReferPrinterNo
            // 
            resources.ApplyResources(this.checkBoxAllowToReferPrinterNo, "checkBoxAllowToReferPrinterNo");
            this.checkBoxAllowToReferPrinterNo.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxAllowToReferPrinterNo.Name = "checkBoxAllowToReferPrinterNo";
            this.checkBoxAllowToReferPrinterNo.UseVisualStyleBackColor = true;
            this.checkBoxAllowToReferPrinterNo.CheckedChanged += new System.EventHandler(this.checkBoxAllowToReferPrinterNo_CheckedChanged);
            // 
            // checkBoxUseWindowsFont
            // 
            resources.ApplyResources(this.checkBoxUseWindowsFont, "checkBoxUseWindowsFont");
            this.checkBoxUseWindowsFont.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxUseWindowsFont.Name = "checkBoxUseWindowsFont";
            this.checkBoxUseWindowsFont.UseVisualStyleBackColor = true;
            this.checkBoxUseWindowsFont.CheckedChanged += new System.EventHandler(this.checkBoxUseWindowsFont_CheckedChanged);
            // 
            // checkBoxSelectLayout
            // 
            resources.ApplyResources(this.checkBoxSelectLayout, "checkBoxSelectLayout");
            this.checkBoxSelectLayout.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxSelectLayout.Name = "checkBoxSelectLayout";
            this.checkBoxSelectLayout.UseVisualStyleBackColor = true;
            // 
            // tabPageCurrencySymbol
            // 
            resources.ApplyResources(this.tabPageCurrencySymbol, "tabPageCurrencySymbol");
            this.tabPageCurrencySymbol.Controls.Add(this.dataGridViewCurrencySymbol);
            this.tabPageCurrencySymbol.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageCurrencySymbol.Name = "tabPageCurrencySymbol";
            this.tabPageCurrencySymbol.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageCurrencySymbol.UseVisualStyleBackColor = true;
            // 
            // dataGridViewCurrencySymbol
            // 
            resources.ApplyResources(this.dataGridViewCurrencySymbol, "dataGridViewCurrencySymbol");
            this.dataGridViewCurrencySymbol.AllowUserToAddRows = false;
            this.dataGridViewCurrencySymbol.AllowUserToDeleteRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCurrencySymbol.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewCurrencySymbol.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewCurrencySymbol.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewCheckBoxColumnSelection,
            this.dataGridViewTextBoxColumnName});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("MS UI Gothic", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(128)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewCurrencySymbol.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewCurrencySymbol.MultiSelect = false;
            this.dataGridViewCurrencySymbol.Name = "dataGridViewCurrencySymbol";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleRight;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCurrencySymbol.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dataGridViewCurrencySymbol.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewCurrencySymbol.CellContentClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCurrencySymbol_CellContentClick);
            this.dataGridViewCurrencySymbol.CellContentDoubleClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewCurrencySymbol_CellContentDoubleClick);
            // 
            // dataGridViewCheckBoxColumnSelection
            // 
            this.dataGridViewCheckBoxColumnSelection.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewCheckBoxColumnSelection, "dataGridViewCheckBoxColumnSelection");
            this.dataGridViewCheckBoxColumnSelection.Name = "dataGridViewCheckBoxColumnSelection";
            this.dataGridViewCheckBoxColumnSelection.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // dataGridViewTextBoxColumnName
            // 
            this.dataGridViewTextBoxColumnName.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumnName.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewTextBoxColumnName, "dataGridViewTextBoxColumnName");
            this.dataGridViewTextBoxColumnName.Name = "dataGridViewTextBoxColumnName";
            this.dataGridViewTextBoxColumnName.ReadOnly = true;
            this.dataGridViewTextBoxColumnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumnName.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // tabPageFtpServer
            // 
            resources.ApplyResources(this.tabPageFtpServer, "tabPageFtpServer");
            this.tabPageFtpServer.Controls.Add(this.comboBoxToolFtpTransferMode);
            this.tabPageFtpServer.Controls.Add(this.labelToolFtpTransferMode);
            this.tabPageFtpServer.Controls.Add(this.checkBoxFtpServerEnableSsl);
            this.tabPageFtpServer.Controls.Add(this.textBoxFtpServerUserName);
            this.tabPageFtpServer.Controls.Add(this.labelFtpServerUserName);
            this.tabPageFtpServer.Controls.Add(this.textBoxFtpServerAddress);
            this.tabPageFtpServer.Controls.Add(this.labelFtpServerAddress);
            this.tabPageFtpServer.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageFtpServer.Name = "tabPageFtpServer";
            this.tabPageFtpServer.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageFtpServer.UseVisualStyleBackColor = true;
            // 
            // comboBoxToolFtpTransferMode
            // 
            resources.ApplyResources(this.comboBoxToolFtpTransferMode, "comboBoxToolFtpTransferMode");
            this.comboBoxToolFtpTransferMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxToolFtpTransferMode.FormattingEnabled = true;
            this.comboBoxToolFtpTransferMode.Name = "comboBoxToolFtpTransferMode";
            // 
            // labelToolFtpTransferMode
            // 
            resources.ApplyResources(this.labelToolFtpTransferMode, "labelToolFtpTransferMode");
            this.labelToolFtpTransferMode.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelToolFtpTransferMode.Name = "labelToolFtpTransferMode";
            // 
            // checkBoxFtpServerEnableSsl
            // 
            resources.ApplyResources(this.checkBoxFtpServerEnableSsl, "checkBoxFtpServerEnableSsl");
            this.checkBoxFtpServerEnableSsl.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.checkBoxFtpServerEnableSsl.Name = "checkBoxFtpServerEnableSsl";
            this.checkBoxFtpServerEnableSsl.UseVisualStyleBackColor = true;
            // 
            // textBoxFtpServerUserName
            // 
            resources.ApplyResources(this.textBoxFtpServerUserName, "textBoxFtpServerUserName");
            this.textBoxFtpServerUserName.Name = "textBoxFtpServerUserName";
            this.textBoxFtpServerUserName.ReadOnly = true;
            this.textBoxFtpServerUserName.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelFtpServerUserName
            // 
            resources.ApplyResources(this.labelFtpServerUserName, "labelFtpServerUserName");
            this.labelFtpServerUserName.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelFtpServerUserName.Name = "labelFtpServerUserName";
            // 
            // textBoxFtpServerAddress
            // 
            resources.ApplyResources(this.textBoxFtpServerAddress, "textBoxFtpServerAddress");
            this.textBoxFtpServerAddress.Name = "textBoxFtpServerAddress";
            this.textBoxFtpServerAddress.ReadOnly = true;
            this.textBoxFtpServerAddress.Enter += new System.EventHandler(this.TextBox_Enter);
            // 
            // labelFtpServerAddress
            // 
            resources.ApplyResources(this.labelFtpServerAddress, "labelFtpServerAddress");
            this.labelFtpServerAddress.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelFtpServerAddress.Name = "labelFtpServerAddress";
            // 
            // tabPageSas
            // 
            resources.ApplyResources(this.tabPageSas, "tabPageSas");
            this.tabPageSas.Controls.Add(this.groupBoxSasAdvancedSettings);
            this.tabPageSas.Controls.Add(this.textBoxSasLoginId);
            this.tabPageSas.Controls.Add(this.labelSasLoginId);
            this.tabPageSas.Controls.Add(this.textBoxSasCompanyId);
            this.tabPageSas.Controls.Add(this.labelSasCompanyId);
            this.tabPageSas.Controls.Add(this.textBoxSasAddress);
            this.tabPageSas.Controls.Add(this.labelSasAddress);
            this.tabPageSas.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageSas.Name = "tabPageSas";
            this.tabPageSas.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageSas.UseVisualStyleBackColor = true;
            // 
            // groupBoxSasAdvancedSettings
            // 
            resources.ApplyResources(this.groupBoxSasAdvancedSettings, "groupBoxSasAdvancedSettings");
            this.groupBoxSasAdvancedSettings.Controls.Add(this.textBoxSasGroup);
            this.groupBoxSasAdvancedSettings.Controls.Add(this.labelSasGroup);
            this.groupBoxSasAdvancedSettings.Controls.Add(this.textBoxSasFolder);
            this.groupBoxSasAdvancedSettings.Controls.Add(this.labelSasFolder);
            this.groupBoxSasAdvancedSettings.Name = "groupBoxSasAdvancedSettings";
            this.groupBoxSasAdvancedSettings.TabStop = false;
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
            this.labelSasGroup.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelSasGroup.Name = "labelSasGroup";
            // 
            // textBoxSasFolder
            // 
            resources.ApplyResources(this.textBoxSasFolder, "textBoxSasFolder");
            this.textBoxSasFolder.Name = "textBoxSasFolder";
            this.textBoxSasFolder.ReadOnly = true;
            // 
            // labelSasFolder
            // 
            resources.ApplyResources(this.labelSasFolder, "labelSasFolder");
            this.labelSasFolder.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelSasFolder.Name = "labelSasFolder";
            // 
            // textBoxSasLoginId
            // 
            resources.ApplyResources(this.textBoxSasLoginId, "textBoxSasLoginId");
            this.textBoxSasLoginId.Name = "textBoxSasLoginId";
            this.textBoxSasLoginId.ReadOnly = true;
            // 
            // labelSasLoginId
            // 
            resources.ApplyResources(this.labelSasLoginId, "labelSasLoginId");
            this.labelSasLoginId.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelSasLoginId.Name = "labelSasLoginId";
            // 
            // textBoxSasCompanyId
            // 
            resources.ApplyResources(this.textBoxSasCompanyId, "textBoxSasCompanyId");
            this.textBoxSasCompanyId.Name = "textBoxSasCompanyId";
            this.textBoxSasCompanyId.ReadOnly = true;
            // 
            // labelSasCompanyId
            // 
            resources.ApplyResources(this.labelSasCompanyId, "labelSasCompanyId");
            this.labelSasCompanyId.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelSasCompanyId.Name = "labelSasCompanyId";
            // 
            // textBoxSasAddress
            // 
            resources.ApplyResources(this.textBoxSasAddress, "textBoxSasAddress");
            this.textBoxSasAddress.Name = "textBoxSasAddress";
            this.textBoxSasAddress.ReadOnly = true;
            // 
            // labelSasAddress
            // 
            resources.ApplyResources(this.labelSasAddress, "labelSasAddress");
            this.labelSasAddress.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.labelSasAddress.Name = "labelSasAddress";
            // 
            // tabPageTransferProFile
            // 
            resources.ApplyResources(this.tabPageTransferProFile, "tabPageTransferProFile");
            this.tabPageTransferProFile.Controls.Add(this.listViewProFile);
            this.tabPageTransferProFile.Controls.Add(this.buttonMoveDown);
            this.tabPageTransferProFile.Controls.Add(this.buttonMoveUp);
            this.tabPageTransferProFile.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageTransferProFile.Name = "tabPageTransferProFile";
            this.tabPageTransferProFile.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            this.tabPageTransferProFile.UseVisualStyleBackColor = true;
            // 
            // listViewProFile
            // 
            resources.ApplyResources(this.listViewProFile, "listViewProFile");
            this.listViewProFile.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeaderNo,
            this.columnHeaderProFileName,
            this.columnHeaderTransferType});
            this.listViewProFile.FullRowSelect = true;
            this.listViewProFile.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.listViewProFile.Name = "listViewProFile";
            this.listViewProFile.UseCompatibleStateImageBehavior = false;
            this.listViewProFile.View = System.Windows.Forms.View.Details;
            this.listViewProFile.SelectedIndexChanged += new System.EventHandler(this.listViewProFile_SelectedIndexChanged);
            this.listViewProFile.DoubleClick += new System.EventHandler(this.listViewProFile_DoubleClick);
            this.listViewProFile.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewProFile_MouseUp);
            // 
            // columnHeaderNo
            // 
            resources.ApplyResources(this.columnHeaderNo, "columnHeaderNo");
            // 
            // columnHeaderProFileName
            // 
            resources.ApplyResources(this.columnHeaderProFileName, "columnHeaderProFileName");
            // 
            // columnHeaderTransferType
            // 
            resources.ApplyResources(this.columnHeaderTransferType, "columnHeaderTransferType");
            // 
            // buttonMoveDown
            // 
            resources.ApplyResources(this.buttonMoveDown, "buttonMoveDown");
            this.buttonMoveDown.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonMoveDown.Name = "buttonMoveDown";
            this.buttonMoveDown.UseVisualStyleBackColor = true;
            this.buttonMoveDown.Click += new System.EventHandler(this.buttonMoveDown_Click);
            // 
            // buttonMoveUp
            // 
            resources.ApplyResources(this.buttonMoveUp, "buttonMoveUp");
            this.buttonMoveUp.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonMoveUp.Name = "buttonMoveUp";
            this.buttonMoveUp.UseVisualStyleBackColor = true;
            this.buttonMoveUp.Click += new System.EventHandler(this.buttonMoveUp_Click);
            // 
            // contextMenuStripNoSelecttion
            // 
            resources.ApplyResources(this.contextMenuStripNoSelecttion, "contextMenuStripNoSelecttion");
            this.contextMenuStripNoSelecttion.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemNew,
            this.toolStripSeparator1,
            this.toolStripMenuItemImport,
            this.toolStripMenuItemExport});
            this.contextMenuStripNoSelecttion.Name = "contextMenuStripNoSelecttion";
            // 
            // toolStripMenuItemNew
            // 
            resources.ApplyResources(this.toolStripMenuItemNew, "toolStripMenuItemNew");
            this.toolStripMenuItemNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemTELRIVIAAppStorage,
            this.ToolStripMenuItemFTPServer,
            this.ToolStripMenuItemDeviceAndDrive});
            this.toolStripMenuItemNew.Image = global::SylaRio.Properties.Resources.MenuAddNew;
            this.toolStripMenuItemNew.Name = "toolStripMenuItemNew";
            // 
            // ToolStripMenuItemTELRIVIAAppStorage
            // 
            resources.ApplyResources(this.ToolStripMenuItemTELRIVIAAppStorage, "ToolStripMenuItemTELRIVIAAppStorage");
            this.ToolStripMenuItemTELRIVIAAppStorage.Name = "ToolStripMenuItemTELRIVIAAppStorage";
            this.ToolStripMenuItemTELRIVIAAppStorage.Click += new System.EventHandler(this.toolStripMenuItemTELRIVIAAppStorage_Click);
            // 
            // ToolStripMenuItemFTPServer
            // 
            resources.ApplyResources(this.ToolStripMenuItemFTPServer, "ToolStripMenuItemFTPServer");
            this.ToolStripMenuItemFTPServer.Name = "ToolStripMenuItemFTPServer";
            this.ToolStripMenuItemFTPServer.Click += new System.EventHandler(this.toolStripMenuItemFTPServer_Click);
            // 
            // ToolStripMenuItemDeviceAndDrive
            // 
            resources.ApplyResources(this.ToolStripMenuItemDeviceAndDrive, "ToolStripMenuItemDeviceAndDrive");
            this.ToolStripMenuItemDeviceAndDrive.Name = "ToolStripMenuItemDeviceAndDrive";
            this.ToolStripMenuItemDeviceAndDrive.Click += new System.EventHandler(this.toolStripMenuItemDeviceAndDrive_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripMenuItemImport
            // 
            resources.ApplyResources(this.toolStripMenuItemImport, "toolStripMenuItemImport");
            this.toolStripMenuItemImport.Name = "toolStripMenuItemImport";
            this.toolStripMenuItemImport.Click += new System.EventHandler(this.toolStripMenuItemImport_Click);
            // 
            // toolStripMenuItemExport
            // 
            resources.ApplyResources(this.toolStripMenuItemExport, "toolStripMenuItemExport");
            this.toolStripMenuItemExport.Name = "toolStripMenuItemExport";
            this.toolStripMenuItemExport.Click += new System.EventHandler(this.toolStripMenuItemExport_Click);
            // 
            // contextMenuStripSelectTransferProFile
            // 
            resources.ApplyResources(this.contextMenuStripSelectTransferProFile, "contextMenuStripSelectTransferProFile");
            this.contextMenuStripSelectTransferProFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemCopyNew,
            this.ToolStripMenuItemOpen,
            this.ToolStripMenuItemDelete});
            this.contextMenuStripSelectTransferProFile.Name = "contextMenuStripTransferProFile";
            this.contextMenuStripSelectTransferProFile.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTransferProFile_Opening);
            // 
            // ToolStripMenuItemCopyNew
            // 
            resources.ApplyResources(this.ToolStripMenuItemCopyNew, "ToolStripMenuItemCopyNew");
            this.ToolStripMenuItemCopyNew.Image = global::SylaRio.Properties.Resources.MenuAddNewFolder;
            this.ToolStripMenuItemCopyNew.Name = "ToolStripMenuItemCopyNew";
            this.ToolStripMenuItemCopyNew.Click += new System.EventHandler(this.toolStripMenuItemCopyNew_Click);
            // 
            // ToolStripMenuItemOpen
            // 
            resources.ApplyResources(this.ToolStripMenuItemOpen, "ToolStripMenuItemOpen");
            this.ToolStripMenuItemOpen.Name = "ToolStripMenuItemOpen";
            this.ToolStripMenuItemOpen.Click += new System.EventHandler(this.toolStripMenuItemOpen_Click);
            // 
            // ToolStripMenuItemDelete
            // 
            resources.ApplyResources(this.ToolStripMenuItemDelete, "ToolStripMenuItemDelete");
            this.ToolStripMenuItemDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            this.ToolStripMenuItemDelete.Name = "ToolStripMenuItemDelete";
            this.ToolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.CausesValidation = false;
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonEdit
            // 
            resources.ApplyResources(this.buttonEdit, "buttonEdit");
            this.buttonEdit.ImageKey = global::SylaRio.Language.Strings.EmptyString;
            this.buttonEdit.Name = "buttonEdit";
            this.buttonEdit.UseVisualStyleBackColor = true;
            this.buttonEdit.Click += new System.EventHandler(this.buttonEdit_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            this.dataGridViewTextBoxColumn1.ToolTipText = global::SylaRio.Language.Strings.EmptyString;
            // 
            // ToolSettingsDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonEdit);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControlToolSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ToolSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.ToolSettingsDialog_HelpButtonClicked);
            this.Load += new System.EventHandler(this.ToolSettingsDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.ToolSettingsDialog_HelpRequested);
            this.tabControlToolSettings.ResumeLayout(false);
            this.tabPageRate.ResumeLayout(false);
            this.tabPageRate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate)).EndInit();
            this.tabPagePrinter.ResumeLayout(false);
            this.flowLayoutPanelPrinterSetting.ResumeLayout(false);
            this.flowLayoutPanelPrinterSetting.PerformLayout();
            this.tabPageLanguage.ResumeLayout(false);
            this.tabPageOption.ResumeLayout(false);
            this.tabPageOption.PerformLayout();
            this.tabPageCurrencySymbol.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewCurrencySymbol)).EndInit();
            this.tabPageFtpServer.ResumeLayout(false);
            this.tabPageFtpServer.PerformLayout();
            this.tabPageSas.ResumeLayout(false);
            this.tabPageSas.PerformLayout();
            this.groupBoxSasAdvancedSettings.ResumeLayout(false);
            this.groupBoxSasAdvancedSettings.PerformLayout();
            this.tabPageTransferProFile.ResumeLayout(false);
            this.contextMenuStripNoSelecttion.ResumeLayout(false);
            this.contextMenuStripSelectTransferProFile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TabControl tabControlToolSettings;
        private System.Windows.Forms.TabPage tabPagePrinter;
        private System.Windows.Forms.TabPage tabPageLanguage;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.ComboBox comboBoxLanguage;
        private System.Windows.Forms.TabPage tabPageOption;
        private System.Windows.Forms.CheckBox checkBoxSelectLayout;
        private System.Windows.Forms.CheckBox checkBoxShowPropertyWindow;
        private System.Windows.Forms.CheckBox checkBoxUseWindowsFont;
        private System.Windows.Forms.TabPage tabPageRate;
        private System.Windows.Forms.Label labelTaxRateUnit;
        private System.Windows.Forms.Label labelTaxRateTitle;
        private System.Windows.Forms.NumericUpDown numericUpDownTaxRate;
        private System.Windows.Forms.TabPage tabPageCurrencySymbol;
        private System.Windows.Forms.DataGridView dataGridViewCurrencySymbol;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumnSelection;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumnName;
        private System.Windows.Forms.Button buttonEra;
        private System.Windows.Forms.CheckBox checkBoxAllowToSaveNonArchiveProject;
        private System.Windows.Forms.CheckBox checkBoxSaveBackup;
        private System.Windows.Forms.TabPage tabPageFtpServer;
        private System.Windows.Forms.Label labelFtpServerAddress;
        private System.Windows.Forms.TextBox textBoxFtpServerAddress;
        private System.Windows.Forms.TextBox textBoxFtpServerUserName;
        private System.Windows.Forms.Label labelFtpServerUserName;
        private System.Windows.Forms.CheckBox checkBoxFtpServerEnableSsl;
        private System.Windows.Forms.CheckBox checkBoxAllowToReferPrinterNo;
        private System.Windows.Forms.CheckBox checkBoxAvailableExternalDataImport;
        private System.Windows.Forms.Button buttonShowAllMessages;
        private System.Windows.Forms.Label labelUpgradeTaxRateDescription;
        private System.Windows.Forms.CheckBox checkBoxSelectPresetLayout;
        private System.Windows.Forms.CheckBox checkBoxOutPutReletiveProjectFiles;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.TabPage tabPageSas;
        private System.Windows.Forms.Label labelSasAddress;
        private System.Windows.Forms.TextBox textBoxSasAddress;
        private System.Windows.Forms.TextBox textBoxSasLoginId;
        private System.Windows.Forms.Label labelSasLoginId;
        private System.Windows.Forms.TextBox textBoxSasCompanyId;
        private System.Windows.Forms.Label labelSasCompanyId;
        private System.Windows.Forms.GroupBox groupBoxSasAdvancedSettings;
        private System.Windows.Forms.TextBox textBoxSasFolder;
        private System.Windows.Forms.Label labelSasFolder;
        private System.Windows.Forms.Button buttonEdit;
        private System.Windows.Forms.Label labelTaxRateUnit2;
        private System.Windows.Forms.Label labelTaxRateTitle2;
        private System.Windows.Forms.NumericUpDown numericUpDownTaxRate2;
        private System.Windows.Forms.CheckBox checkBoxUseExpandedFunctionMenu;
        private System.Windows.Forms.CheckBox checkBoxUseMediaDisplay;
        private System.Windows.Forms.ComboBox comboBoxToolFtpTransferMode;
        private System.Windows.Forms.Label labelToolFtpTransferMode;
        private System.Windows.Forms.Button buttonAdministratorPasswordSettings;
        private System.Windows.Forms.TabPage tabPageTransferProFile;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripSelectTransferProFile;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemCopyNew;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDelete;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanelPrinterSetting;
        private System.Windows.Forms.Label labelEnabledPrinter;
        private System.Windows.Forms.CheckBox checkBoxAllPrinter;
        private System.Windows.Forms.CheckBox checkBoxJapan;
        private System.Windows.Forms.CheckBox checkBoxInternational;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripNoSelecttion;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemNew;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemTELRIVIAAppStorage;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemFTPServer;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemDeviceAndDrive;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemImport;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemExport;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemOpen;
        private System.Windows.Forms.Button buttonMoveDown;
        private System.Windows.Forms.Button buttonMoveUp;
        private System.Windows.Forms.ListView listViewProFile;
        private System.Windows.Forms.ColumnHeader columnHeaderNo;
        private System.Windows.Forms.ColumnHeader columnHeaderProFileName;
        private System.Windows.Forms.ColumnHeader columnHeaderTransferType;
        private System.Windows.Forms.TextBox textBoxSasGroup;
        private System.Windows.Forms.Label labelSasGroup;
    }
}
