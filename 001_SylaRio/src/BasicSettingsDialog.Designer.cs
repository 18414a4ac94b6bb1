using System;
using System.ComponentModel;
using System.Drawing;
using System.Security.Cryptography;
using System.Windows.Forms;

namespace SylaRio
{
    partial class BasicSettingsDialog
    {
        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(BasicSettingsDialog));
            this.tabControlSettings = new System.Windows.Forms.TabControl();
            this.tabPagePrinter = new System.Windows.Forms.TabPage();
            this.comboBoxInputDevice = new System.Windows.Forms.ComboBox();
            this.listViewPrinter = new System.Windows.Forms.ListView();
            this.labelPrinter = new System.Windows.Forms.Label();
            this.tabPageProjectType = new System.Windows.Forms.TabPage();
            this.labelDescription = new System.Windows.Forms.Label();
            this.labelProjectType = new System.Windows.Forms.Label();
            this.comboBoxLayoutType2 = new System.Windows.Forms.ComboBox();
            this.radioButtonLayout = new System.Windows.Forms.RadioButton();
            this.radioButtonPresetTable = new System.Windows.Forms.RadioButton();
            this.tabPageSheet = new System.Windows.Forms.TabPage();
            this.groupBoxIntermediateImark = new System.Windows.Forms.GroupBox();
            this.labelSection4 = new System.Windows.Forms.Label();
            this.labelSection3 = new System.Windows.Forms.Label();
            this.labelSection2 = new System.Windows.Forms.Label();
            this.labelSection1 = new System.Windows.Forms.Label();
            this.numericUpDownSection4Height = new System.Windows.Forms.NumericUpDown();
            this.labelSection4HeightUnit = new System.Windows.Forms.Label();
            this.labelSection4Height = new System.Windows.Forms.Label();
            this.numericUpDownSection3Height = new System.Windows.Forms.NumericUpDown();
            this.labelSection3HeightUnit = new System.Windows.Forms.Label();
            this.labelSection3Height = new System.Windows.Forms.Label();
            this.numericUpDownSection2Height = new System.Windows.Forms.NumericUpDown();
            this.labelSection2HeightUnit = new System.Windows.Forms.Label();
            this.labelSection2Height = new System.Windows.Forms.Label();
            this.numericUpDownSection1Height = new System.Windows.Forms.NumericUpDown();
            this.labelSection1HeightUnit = new System.Windows.Forms.Label();
            this.labelSection1Height = new System.Windows.Forms.Label();
            this.pictureBoxLabelSubTypeDescription = new System.Windows.Forms.PictureBox();
            this.comboBoxSheetType = new System.Windows.Forms.ComboBox();
            this.comboBoxSensorType = new System.Windows.Forms.ComboBox();
            this.labelSensorType = new System.Windows.Forms.Label();
            this.buttonSheetDetail = new System.Windows.Forms.Button();
            this.groupBoxSheetSize = new System.Windows.Forms.GroupBox();
            this.numericUpDownWidth = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownHeight = new System.Windows.Forms.NumericUpDown();
            this.labelWidthUnit = new System.Windows.Forms.Label();
            this.labelWidth = new System.Windows.Forms.Label();
            this.labelHeightUnit = new System.Windows.Forms.Label();
            this.labelHeight = new System.Windows.Forms.Label();
            this.labelSheetType = new System.Windows.Forms.Label();
            this.tabPageRate = new System.Windows.Forms.TabPage();
            this.labelMultiTaxRate = new System.Windows.Forms.Label();
            this.labelTaxRate = new System.Windows.Forms.Label();
            this.checkBoxIsMultiTaxRate = new System.Windows.Forms.CheckBox();
            this.checkBoxIsReferenceCommonSettingsTaxRate = new System.Windows.Forms.CheckBox();
            this.labelMultiTaxRateUnit = new System.Windows.Forms.Label();
            this.numericUpDownMultiTaxRate = new System.Windows.Forms.NumericUpDown();
            this.labelDiscountRateUnit = new System.Windows.Forms.Label();
            this.labelTaxRateUnit = new System.Windows.Forms.Label();
            this.numericUpDownDiscountRate = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTaxRate = new System.Windows.Forms.NumericUpDown();
            this.radioButtonDiscountRate = new System.Windows.Forms.RadioButton();
            this.radioButtonTaxRate = new System.Windows.Forms.RadioButton();
            this.tabPageCurrency = new System.Windows.Forms.TabPage();
            this.checkBoxZeroPricePrinting = new System.Windows.Forms.CheckBox();
            this.labelGroupSeparator = new System.Windows.Forms.Label();
            this.labelDecimalSeparator = new System.Windows.Forms.Label();
            this.labelCurrencySymbol = new System.Windows.Forms.Label();
            this.comboBoxGroupSeparator = new System.Windows.Forms.ComboBox();
            this.comboBoxDecimalSeparator = new System.Windows.Forms.ComboBox();
            this.comboBoxCurrencySymbol = new System.Windows.Forms.ComboBox();
            this.tabPageDataOutputOption = new System.Windows.Forms.TabPage();
            this.textBoxFeature = new System.Windows.Forms.TextBox();
            this.labelFeature = new System.Windows.Forms.Label();
            this.labelWarning = new System.Windows.Forms.Label();
            this.comboBoxFirmwareVersion = new System.Windows.Forms.ComboBox();
            this.labelFirmwareVersion = new System.Windows.Forms.Label();
            this.comboBoxDeviceType = new System.Windows.Forms.ComboBox();
            this.labelDeviceType = new System.Windows.Forms.Label();
            this.pictureBoxWarning = new System.Windows.Forms.PictureBox();
            this.tabPageFunction = new System.Windows.Forms.TabPage();
            this.checkBoxSaveSelectedLayout = new System.Windows.Forms.CheckBox();
            this.lblClearTimingInputValue = new System.Windows.Forms.Label();
            this.comboBoxClearTimingSelectedLayout = new System.Windows.Forms.ComboBox();
            this.checkBoxSearchByMultipleKeywords = new System.Windows.Forms.CheckBox();
            this.groupBoxSearchBarcode = new System.Windows.Forms.GroupBox();
            this.radioButtonSelectPresetTableField = new System.Windows.Forms.RadioButton();
            this.radioButtonCompatibilityModeByFItoolPRO = new System.Windows.Forms.RadioButton();
            this.checkBoxUseDataJoinedItemForSearchBarcode = new System.Windows.Forms.CheckBox();
            this.checkBoxSelectMultipleLayout = new System.Windows.Forms.CheckBox();
            this.groupBoxCategory = new System.Windows.Forms.GroupBox();
            this.radioButtonCategory0 = new System.Windows.Forms.RadioButton();
            this.radioButtonCategory3 = new System.Windows.Forms.RadioButton();
            this.radioButtonCategory2 = new System.Windows.Forms.RadioButton();
            this.radioButtonCategory1 = new System.Windows.Forms.RadioButton();
            this.checkBoxDateTimeAdditionalDayAsOrdinal = new System.Windows.Forms.CheckBox();
            this.tabPageLayout = new System.Windows.Forms.TabPage();
            this.pictureBoxFigure = new System.Windows.Forms.PictureBox();
            this.checkBoxUnvisible = new System.Windows.Forms.CheckBox();
            this.comboBoxLayoutType = new System.Windows.Forms.ComboBox();
            this.labelLayoutType = new System.Windows.Forms.Label();
            this.tabPageCommonSettings = new System.Windows.Forms.TabPage();
            this.groupBoxVariableTaxRate = new System.Windows.Forms.GroupBox();
            this.labelVariableTaxRate = new System.Windows.Forms.Label();
            this.labelVariableTaxRateUnit2 = new System.Windows.Forms.Label();
            this.numericUpDownVariableTaxRate = new System.Windows.Forms.NumericUpDown();
            this.labelVariableTaxRateUnit = new System.Windows.Forms.Label();
            this.numericUpDownVariableTaxRate2 = new System.Windows.Forms.NumericUpDown();
            this.labelVariableTaxRate2 = new System.Windows.Forms.Label();
            this.tabPageBaseDate = new System.Windows.Forms.TabPage();
            this.labelLowerLimitWarning = new System.Windows.Forms.Label();
            this.pictureBoxLowerLimitWarning = new System.Windows.Forms.PictureBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelUpperDay = new System.Windows.Forms.Label();
            this.labelMinusOneDay = new System.Windows.Forms.Label();
            this.labelOneDay = new System.Windows.Forms.Label();
            this.labelBasaDateLowerLimit = new System.Windows.Forms.Label();
            this.labelBaseDateUpperLimit = new System.Windows.Forms.Label();
            this.labelLowerDay = new System.Windows.Forms.Label();
            this.labelBaseDateExample = new System.Windows.Forms.Label();
            this.pictureBoxBaseDateExplanation = new System.Windows.Forms.PictureBox();
            this.labelBaseDateExplanation = new System.Windows.Forms.Label();
            this.labelBaseDateTemporaryChangeRange = new System.Windows.Forms.Label();
            this.comboBoxSpecifiedUnit = new System.Windows.Forms.ComboBox();
            this.labelSpecifiedUnit = new System.Windows.Forms.Label();
            this.panelUpperLimit = new System.Windows.Forms.Panel();
            this.numericUpDownUpperLimitCheck = new System.Windows.Forms.NumericUpDown();
            this.checkBoxUpperLimitCheck = new System.Windows.Forms.CheckBox();
            this.radioButtonUpperLimitCheckFixed = new System.Windows.Forms.RadioButton();
            this.radioButtonUpperLimitCheckReference = new System.Windows.Forms.RadioButton();
            this.comboBoxUpperLimitCheckReference = new System.Windows.Forms.ComboBox();
            this.panelLowerLimit = new System.Windows.Forms.Panel();
            this.numericUpDownLowerLimitCheck = new System.Windows.Forms.NumericUpDown();
            this.comboBoxLowerLimitCheckReference = new System.Windows.Forms.ComboBox();
            this.checkBoxLowerLimitCheck = new System.Windows.Forms.CheckBox();
            this.radioButtonLowerLimitCheckReference = new System.Windows.Forms.RadioButton();
            this.radioButtonLowerLimitCheckFixed = new System.Windows.Forms.RadioButton();
            this.tabPageExpandedFunction = new System.Windows.Forms.TabPage();
            this.buttonExpandedParameterEdit = new System.Windows.Forms.Button();
            this.checkBoxExpandedParameterUse = new System.Windows.Forms.CheckBox();
            this.checkBoxConnectionToPeripheralUse = new System.Windows.Forms.CheckBox();
            this.tabPageToughArmSettings = new System.Windows.Forms.TabPage();
            this.panelConveyorFlow = new System.Windows.Forms.Panel();
            this.radioButtonRightFlow = new System.Windows.Forms.RadioButton();
            this.radioButtonLeftFlow = new System.Windows.Forms.RadioButton();
            this.panelSettingDirection = new System.Windows.Forms.Panel();
            this.radioButtonBottomPaste = new System.Windows.Forms.RadioButton();
            this.radioButtonTopPaste = new System.Windows.Forms.RadioButton();
            this.labelUseContainerMasterTable = new System.Windows.Forms.Label();
            this.checkBoxUseContainerMasterTable = new System.Windows.Forms.CheckBox();
            this.groupBoxContainerMasterCommonSetting = new System.Windows.Forms.GroupBox();
            this.comboBoxPasteMethodValue = new System.Windows.Forms.ComboBox();
            this.labelPasteMethod = new System.Windows.Forms.Label();
            this.labelSprayTimerUnit = new System.Windows.Forms.Label();
            this.labelCrimpingTimerUnit = new System.Windows.Forms.Label();
            this.labelConveyorSpeedValueUnit = new System.Windows.Forms.Label();
            this.numericUpDownSprayTimerValue = new System.Windows.Forms.NumericUpDown();
            this.labelConveyorSpeed = new System.Windows.Forms.Label();
            this.numericUpDownCrimpingTimerValue = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownConveyorSpeedValue = new System.Windows.Forms.NumericUpDown();
            this.labelCrimpingTimer = new System.Windows.Forms.Label();
            this.labelSprayTimer = new System.Windows.Forms.Label();
            this.groupBoxConveyorFlow = new System.Windows.Forms.GroupBox();
            this.labelSettingDirection = new System.Windows.Forms.Label();
            this.labelConveyorFlow = new System.Windows.Forms.Label();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.tabControlSettings.SuspendLayout();
            this.tabPagePrinter.SuspendLayout();
            this.tabPageProjectType.SuspendLayout();
            this.tabPageSheet.SuspendLayout();
            this.groupBoxIntermediateImark.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection4Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection3Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection2Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection1Height)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLabelSubTypeDescription)).BeginInit();
            this.groupBoxSheetSize.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).BeginInit();
            this.tabPageRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMultiTaxRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDiscountRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate)).BeginInit();
            this.tabPageCurrency.SuspendLayout();
            this.tabPageDataOutputOption.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).BeginInit();
            this.tabPageFunction.SuspendLayout();
            this.groupBoxSearchBarcode.SuspendLayout();
            this.groupBoxCategory.SuspendLayout();
            this.tabPageLayout.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFigure)).BeginInit();
            this.tabPageCommonSettings.SuspendLayout();
            this.groupBoxVariableTaxRate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVariableTaxRate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVariableTaxRate2)).BeginInit();
            this.tabPageBaseDate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLowerLimitWarning)).BeginInit();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBaseDateExplanation)).BeginInit();
            this.panelUpperLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpperLimitCheck)).BeginInit();
            this.panelLowerLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLowerLimitCheck)).BeginInit();
            this.tabPageExpandedFunction.SuspendLayout();
            this.tabPageToughArmSettings.SuspendLayout();
            this.panelConveyorFlow.SuspendLayout();
            this.panelSettingDirection.SuspendLayout();
            this.groupBoxContainerMasterCommonSetting.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSprayTimerValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCrimpingTimerValue)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownConveyorSpeedValue)).BeginInit();
            this.SuspendLayout();
            // 
            // tabControlSettings
            // 
            resources.ApplyResources(this.tabControlSettings, "tabControlSettings");
            this.tabControlSettings.Controls.Add(this.tabPagePrinter);
            this.tabControlSettings.Controls.Add(this.tabPageProjectType);
            this.tabControlSettings.Controls.Add(this.tabPageSheet);
            this.tabControlSettings.Controls.Add(this.tabPageRate);
            this.tabControlSettings.Controls.Add(this.tabPageCurrency);
            this.tabControlSettings.Controls.Add(this.tabPageDataOutputOption);
            this.tabControlSettings.Controls.Add(this.tabPageFunction);
            this.tabControlSettings.Controls.Add(this.tabPageLayout);
            this.tabControlSettings.Controls.Add(this.tabPageCommonSettings);
            this.tabControlSettings.Controls.Add(this.tabPageBaseDate);
            this.tabControlSettings.Controls.Add(this.tabPageExpandedFunction);
            this.tabControlSettings.Controls.Add(this.tabPageToughArmSettings);
            this.tabControlSettings.Cursor = System.Windows.Forms.Cursors.Default;
            this.tabControlSettings.Name = "tabControlSettings";
            this.tabControlSettings.SelectedIndex = 0;
            this.tabControlSettings.Selected += new System.Windows.Forms.TabControlEventHandler(this.tabControlSettings_Selected);
            this.tabControlSettings.Deselecting += new System.Windows.Forms.TabControlCancelEventHandler(this.tabControlSettings_Deselecting);
            // 
            // tabPagePrinter
            // 
            this.tabPagePrinter.Controls.Add(this.comboBoxInputDevice);
            this.tabPagePrinter.Controls.Add(this.listViewPrinter);
            this.tabPagePrinter.Controls.Add(this.labelPrinter);
            resources.ApplyResources(this.tabPagePrinter, "tabPagePrinter");
            this.tabPagePrinter.Name = "tabPagePrinter";
            this.tabPagePrinter.UseVisualStyleBackColor = true;
            // 
            // comboBoxInputDevice
            // 
            resources.ApplyResources(this.comboBoxInputDevice, "comboBoxInputDevice");
            this.comboBoxInputDevice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxInputDevice.FormattingEnabled = true;
            this.comboBoxInputDevice.Name = "comboBoxInputDevice";
            this.comboBoxInputDevice.SelectedIndexChanged += new System.EventHandler(this.comboBoxInputDevice_SelectedIndexChanged);
            // 
            // listViewPrinter
            // 
            resources.ApplyResources(this.listViewPrinter, "listViewPrinter");
            this.listViewPrinter.HideSelection = false;
            this.listViewPrinter.MultiSelect = false;
            this.listViewPrinter.Name = "listViewPrinter";
            this.listViewPrinter.UseCompatibleStateImageBehavior = false;
            this.listViewPrinter.DoubleClick += new System.EventHandler(this.listViewPrinter_DoubleClick);
            // 
            // labelPrinter
            // 
            resources.ApplyResources(this.labelPrinter, "labelPrinter");
            this.labelPrinter.Name = "labelPrinter";
            // 
            // tabPageProjectType
            // 
            this.tabPageProjectType.Controls.Add(this.labelDescription);
            this.tabPageProjectType.Controls.Add(this.labelProjectType);
            this.tabPageProjectType.Controls.Add(this.comboBoxLayoutType2);
            this.tabPageProjectType.Controls.Add(this.radioButtonLayout);
            this.tabPageProjectType.Controls.Add(this.radioButtonPresetTable);
            resources.ApplyResources(this.tabPageProjectType, "tabPageProjectType");
            this.tabPageProjectType.Name = "tabPageProjectType";
            this.tabPageProjectType.UseVisualStyleBackColor = true;
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // labelProjectType
            // 
            resources.ApplyResources(this.labelProjectType, "labelProjectType");
            this.labelProjectType.Name = "labelProjectType";
            // 
            // comboBoxLayoutType2
            // 
            resources.ApplyResources(this.comboBoxLayoutType2, "comboBoxLayoutType2");
            this.comboBoxLayoutType2.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayoutType2.FormattingEnabled = true;
            this.comboBoxLayoutType2.Name = "comboBoxLayoutType2";
            // 
            // radioButtonLayout
            // 
            resources.ApplyResources(this.radioButtonLayout, "radioButtonLayout");
            this.radioButtonLayout.Name = "radioButtonLayout";
            this.radioButtonLayout.UseVisualStyleBackColor = true;
            this.radioButtonLayout.Click += new System.EventHandler(this.radioButtonProjectType_Click);
            // 
            // radioButtonPresetTable
            // 
            resources.ApplyResources(this.radioButtonPresetTable, "radioButtonPresetTable");
            this.radioButtonPresetTable.Checked = true;
            this.radioButtonPresetTable.Name = "radioButtonPresetTable";
            this.radioButtonPresetTable.TabStop = true;
            this.radioButtonPresetTable.UseVisualStyleBackColor = true;
            this.radioButtonPresetTable.Click += new System.EventHandler(this.radioButtonProjectType_Click);
            // 
            // tabPageSheet
            // 
            this.tabPageSheet.Controls.Add(this.groupBoxIntermediateImark);
            this.tabPageSheet.Controls.Add(this.pictureBoxLabelSubTypeDescription);
            this.tabPageSheet.Controls.Add(this.comboBoxSheetType);
            this.tabPageSheet.Controls.Add(this.comboBoxSensorType);
            this.tabPageSheet.Controls.Add(this.labelSensorType);
            this.tabPageSheet.Controls.Add(this.buttonSheetDetail);
            this.tabPageSheet.Controls.Add(this.groupBoxSheetSize);
            this.tabPageSheet.Controls.Add(this.labelSheetType);
            resources.ApplyResources(this.tabPageSheet, "tabPageSheet");
            this.tabPageSheet.Name = "tabPageSheet";
            this.tabPageSheet.UseVisualStyleBackColor = true;
            // 
            // groupBoxIntermediateImark
            // 
            resources.ApplyResources(this.groupBoxIntermediateImark, "groupBoxIntermediateImark");
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection4);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection3);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection2);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection1);
            this.groupBoxIntermediateImark.Controls.Add(this.numericUpDownSection4Height);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection4HeightUnit);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection4Height);
            this.groupBoxIntermediateImark.Controls.Add(this.numericUpDownSection3Height);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection3HeightUnit);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection3Height);
            this.groupBoxIntermediateImark.Controls.Add(this.numericUpDownSection2Height);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection2HeightUnit);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection2Height);
            this.groupBoxIntermediateImark.Controls.Add(this.numericUpDownSection1Height);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection1HeightUnit);
            this.groupBoxIntermediateImark.Controls.Add(this.labelSection1Height);
            this.groupBoxIntermediateImark.Name = "groupBoxIntermediateImark";
            this.groupBoxIntermediateImark.TabStop = false;
            // 
            // labelSection4
            // 
            resources.ApplyResources(this.labelSection4, "labelSection4");
            this.labelSection4.Name = "labelSection4";
            // 
            // labelSection3
            // 
            resources.ApplyResources(this.labelSection3, "labelSection3");
            this.labelSection3.Name = "labelSection3";
            // 
            // labelSection2
            // 
            resources.ApplyResources(this.labelSection2, "labelSection2");
            this.labelSection2.Name = "labelSection2";
            // 
            // labelSection1
            // 
            resources.ApplyResources(this.labelSection1, "labelSection1");
            this.labelSection1.Name = "labelSection1";
            // 
            // numericUpDownSection4Height
            // 
            resources.ApplyResources(this.numericUpDownSection4Height, "numericUpDownSection4Height");
            this.numericUpDownSection4Height.Name = "numericUpDownSection4Height";
            this.numericUpDownSection4Height.ValueChanged += new System.EventHandler(this.numericUpDownSection4Height_ValueChanged);
            this.numericUpDownSection4Height.Enter += new System.EventHandler(this.numericUpDownSection4Height_Enter);
            this.numericUpDownSection4Height.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetSize_KeyDown);
            this.numericUpDownSection4Height.Leave += new System.EventHandler(this.numericUpDownSection4Height_Leave);
            this.numericUpDownSection4Height.Validating += new System.ComponentModel.CancelEventHandler(this.SheetSetting_Validating);
            // 
            // labelSection4HeightUnit
            // 
            resources.ApplyResources(this.labelSection4HeightUnit, "labelSection4HeightUnit");
            this.labelSection4HeightUnit.Name = "labelSection4HeightUnit";
            // 
            // labelSection4Height
            // 
            resources.ApplyResources(this.labelSection4Height, "labelSection4Height");
            this.labelSection4Height.Name = "labelSection4Height";
            // 
            // numericUpDownSection3Height
            // 
            resources.ApplyResources(this.numericUpDownSection3Height, "numericUpDownSection3Height");
            this.numericUpDownSection3Height.Name = "numericUpDownSection3Height";
            this.numericUpDownSection3Height.ValueChanged += new System.EventHandler(this.numericUpDownSection3Height_ValueChanged);
            this.numericUpDownSection3Height.Enter += new System.EventHandler(this.numericUpDownSection3Height_Enter);
            this.numericUpDownSection3Height.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetSize_KeyDown);
            this.numericUpDownSection3Height.Leave += new System.EventHandler(this.numericUpDownSection3Height_Leave);
            this.numericUpDownSection3Height.Validating += new System.ComponentModel.CancelEventHandler(this.SheetSetting_Validating);
            // 
            // labelSection3HeightUnit
            // 
            resources.ApplyResources(this.labelSection3HeightUnit, "labelSection3HeightUnit");
            this.labelSection3HeightUnit.Name = "labelSection3HeightUnit";
            // 
            // labelSection3Height
            // 
            resources.ApplyResources(this.labelSection3Height, "labelSection3Height");
            this.labelSection3Height.Name = "labelSection3Height";
            // 
            // numericUpDownSection2Height
            // 
            resources.ApplyResources(this.numericUpDownSection2Height, "numericUpDownSection2Height");
            this.numericUpDownSection2Height.Name = "numericUpDownSection2Height";
            this.numericUpDownSection2Height.ValueChanged += new System.EventHandler(this.numericUpDownSection2Height_ValueChanged);
            this.numericUpDownSection2Height.Enter += new System.EventHandler(this.numericUpDownSection2Height_Enter);
            this.numericUpDownSection2Height.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetSize_KeyDown);
            this.numericUpDownSection2Height.Leave += new System.EventHandler(this.numericUpDownSection2Height_Leave);
            this.numericUpDownSection2Height.Validating += new System.ComponentModel.CancelEventHandler(this.SheetSetting_Validating);
            // 
            // labelSection2HeightUnit
            // 
            resources.ApplyResources(this.labelSection2HeightUnit, "labelSection2HeightUnit");
            this.labelSection2HeightUnit.Name = "labelSection2HeightUnit";
            // 
            // labelSection2Height
            // 
            resources.ApplyResources(this.labelSection2Height, "labelSection2Height");
            this.labelSection2Height.Name = "labelSection2Height";
            // 
            // numericUpDownSection1Height
            // 
            resources.ApplyResources(this.numericUpDownSection1Height, "numericUpDownSection1Height");
            this.numericUpDownSection1Height.Name = "numericUpDownSection1Height";
            this.numericUpDownSection1Height.ValueChanged += new System.EventHandler(this.numericUpDownSection1Height_ValueChanged);
            this.numericUpDownSection1Height.Enter += new System.EventHandler(this.numericUpDownSection1Height_Enter);
            this.numericUpDownSection1Height.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetSize_KeyDown);
            this.numericUpDownSection1Height.Leave += new System.EventHandler(this.numericUpDownSection1Height_Leave);
            this.numericUpDownSection1Height.Validating += new System.ComponentModel.CancelEventHandler(this.SheetSetting_Validating);
            // 
            // labelSection1HeightUnit
            // 
            resources.ApplyResources(this.labelSection1HeightUnit, "labelSection1HeightUnit");
            this.labelSection1HeightUnit.Name = "labelSection1HeightUnit";
            // 
            // labelSection1Height
            // 
            resources.ApplyResources(this.labelSection1Height, "labelSection1Height");
            this.labelSection1Height.Name = "labelSection1Height";
            // 
            // pictureBoxLabelSubTypeDescription
            // 
            resources.ApplyResources(this.pictureBoxLabelSubTypeDescription, "pictureBoxLabelSubTypeDescription");
            this.pictureBoxLabelSubTypeDescription.Name = "pictureBoxLabelSubTypeDescription";
            this.pictureBoxLabelSubTypeDescription.TabStop = false;
            // 
            // comboBoxSheetType
            // 
            resources.ApplyResources(this.comboBoxSheetType, "comboBoxSheetType");
            this.comboBoxSheetType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSheetType.FormattingEnabled = true;
            this.comboBoxSheetType.Name = "comboBoxSheetType";
            this.comboBoxSheetType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSheetType_SelectionChangeCommitted);
            // 
            // comboBoxSensorType
            // 
            resources.ApplyResources(this.comboBoxSensorType, "comboBoxSensorType");
            this.comboBoxSensorType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSensorType.FormattingEnabled = true;
            this.comboBoxSensorType.Name = "comboBoxSensorType";
            this.comboBoxSensorType.SelectedIndexChanged += new System.EventHandler(this.comboBoxSensorType_SelectedIndexChanged);
            this.comboBoxSensorType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxSensorType_SelectionChangeCommitted);
            // 
            // labelSensorType
            // 
            resources.ApplyResources(this.labelSensorType, "labelSensorType");
            this.labelSensorType.Name = "labelSensorType";
            // 
            // buttonSheetDetail
            // 
            resources.ApplyResources(this.buttonSheetDetail, "buttonSheetDetail");
            this.buttonSheetDetail.Name = "buttonSheetDetail";
            this.buttonSheetDetail.UseVisualStyleBackColor = true;
            this.buttonSheetDetail.Click += new System.EventHandler(this.buttonSheetDetail_Click);
            // 
            // groupBoxSheetSize
            // 
            resources.ApplyResources(this.groupBoxSheetSize, "groupBoxSheetSize");
            this.groupBoxSheetSize.Controls.Add(this.numericUpDownWidth);
            this.groupBoxSheetSize.Controls.Add(this.numericUpDownHeight);
            this.groupBoxSheetSize.Controls.Add(this.labelWidthUnit);
            this.groupBoxSheetSize.Controls.Add(this.labelWidth);
            this.groupBoxSheetSize.Controls.Add(this.labelHeightUnit);
            this.groupBoxSheetSize.Controls.Add(this.labelHeight);
            this.groupBoxSheetSize.Name = "groupBoxSheetSize";
            this.groupBoxSheetSize.TabStop = false;
            // 
            // numericUpDownWidth
            // 
            resources.ApplyResources(this.numericUpDownWidth, "numericUpDownWidth");
            this.numericUpDownWidth.Name = "numericUpDownWidth";
            this.numericUpDownWidth.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetSize_KeyDown);
            this.numericUpDownWidth.Validating += new System.ComponentModel.CancelEventHandler(this.SheetSetting_Validating);
            // 
            // numericUpDownHeight
            // 
            resources.ApplyResources(this.numericUpDownHeight, "numericUpDownHeight");
            this.numericUpDownHeight.Name = "numericUpDownHeight";
            this.numericUpDownHeight.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.SheetSize_KeyDown);
            this.numericUpDownHeight.Validating += new System.ComponentModel.CancelEventHandler(this.SheetSetting_Validating);
            // 
            // labelWidthUnit
            // 
            resources.ApplyResources(this.labelWidthUnit, "labelWidthUnit");
            this.labelWidthUnit.Name = "labelWidthUnit";
            // 
            // labelWidth
            // 
            resources.ApplyResources(this.labelWidth, "labelWidth");
            this.labelWidth.Name = "labelWidth";
            // 
            // labelHeightUnit
            // 
            resources.ApplyResources(this.labelHeightUnit, "labelHeightUnit");
            this.labelHeightUnit.Name = "labelHeightUnit";
            // 
            // labelHeight
            // 
            resources.ApplyResources(this.labelHeight, "labelHeight");
            this.labelHeight.Name = "labelHeight";
            // 
            // labelSheetType
            // 
            resources.ApplyResources(this.labelSheetType, "labelSheetType");
            this.labelSheetType.Name = "labelSheetType";
            // 
            // tabPageRate
            // 
            this.tabPageRate.Controls.Add(this.labelMultiTaxRate);
            this.tabPageRate.Controls.Add(this.labelTaxRate);
            this.tabPageRate.Controls.Add(this.checkBoxIsMultiTaxRate);
            this.tabPageRate.Controls.Add(this.checkBoxIsReferenceCommonSettingsTaxRate);
            this.tabPageRate.Controls.Add(this.labelMultiTaxRateUnit);
            this.tabPageRate.Controls.Add(this.numericUpDownMultiTaxRate);
            this.tabPageRate.Controls.Add(this.labelDiscountRateUnit);
            this.tabPageRate.Controls.Add(this.labelTaxRateUnit);
            this.tabPageRate.Controls.Add(this.numericUpDownDiscountRate);
            this.tabPageRate.Controls.Add(this.numericUpDownTaxRate);
            this.tabPageRate.Controls.Add(this.radioButtonDiscountRate);
            this.tabPageRate.Controls.Add(this.radioButtonTaxRate);
            resources.ApplyResources(this.tabPageRate, "tabPageRate");
            this.tabPageRate.Name = "tabPageRate";
            this.tabPageRate.UseVisualStyleBackColor = true;
            // 
            // labelMultiTaxRate
            // 
            resources.ApplyResources(this.labelMultiTaxRate, "labelMultiTaxRate");
            this.labelMultiTaxRate.Name = "labelMultiTaxRate";
            // 
            // labelTaxRate
            // 
            resources.ApplyResources(this.labelTaxRate, "labelTaxRate");
            this.labelTaxRate.Name = "labelTaxRate";
            // 
            // checkBoxIsMultiTaxRate
            // 
            resources.ApplyResources(this.checkBoxIsMultiTaxRate, "checkBoxIsMultiTaxRate");
            this.checkBoxIsMultiTaxRate.Name = "checkBoxIsMultiTaxRate";
            this.checkBoxIsMultiTaxRate.UseVisualStyleBackColor = true;
            this.checkBoxIsMultiTaxRate.CheckedChanged += new System.EventHandler(this.checkBoxIsMultiTaxRate_CheckedChanged);
            // 
            // checkBoxIsReferenceCommonSettingsTaxRate
            // 
            resources.ApplyResources(this.checkBoxIsReferenceCommonSettingsTaxRate, "checkBoxIsReferenceCommonSettingsTaxRate");
            this.checkBoxIsReferenceCommonSettingsTaxRate.Name = "checkBoxIsReferenceCommonSettingsTaxRate";
            this.checkBoxIsReferenceCommonSettingsTaxRate.UseVisualStyleBackColor = true;
            this.checkBoxIsReferenceCommonSettingsTaxRate.CheckedChanged += new System.EventHandler(this.checkBoxIsReferenceCommonSettingsTaxRate_CheckedChanged);
            // 
            // labelMultiTaxRateUnit
            // 
            resources.ApplyResources(this.labelMultiTaxRateUnit, "labelMultiTaxRateUnit");
            this.labelMultiTaxRateUnit.Name = "labelMultiTaxRateUnit";
            // 
            // numericUpDownMultiTaxRate
            // 
            resources.ApplyResources(this.numericUpDownMultiTaxRate, "numericUpDownMultiTaxRate");
            this.numericUpDownMultiTaxRate.Name = "numericUpDownMultiTaxRate";
            this.numericUpDownMultiTaxRate.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // labelDiscountRateUnit
            // 
            resources.ApplyResources(this.labelDiscountRateUnit, "labelDiscountRateUnit");
            this.labelDiscountRateUnit.Name = "labelDiscountRateUnit";
            // 
            // labelTaxRateUnit
            // 
            resources.ApplyResources(this.labelTaxRateUnit, "labelTaxRateUnit");
            this.labelTaxRateUnit.Name = "labelTaxRateUnit";
            // 
            // numericUpDownDiscountRate
            // 
            resources.ApplyResources(this.numericUpDownDiscountRate, "numericUpDownDiscountRate");
            this.numericUpDownDiscountRate.Name = "numericUpDownDiscountRate";
            this.numericUpDownDiscountRate.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // numericUpDownTaxRate
            // 
            resources.ApplyResources(this.numericUpDownTaxRate, "numericUpDownTaxRate");
            this.numericUpDownTaxRate.Name = "numericUpDownTaxRate";
            this.numericUpDownTaxRate.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            // 
            // radioButtonDiscountRate
            // 
            resources.ApplyResources(this.radioButtonDiscountRate, "radioButtonDiscountRate");
            this.radioButtonDiscountRate.Name = "radioButtonDiscountRate";
            this.radioButtonDiscountRate.UseVisualStyleBackColor = true;
            // 
            // radioButtonTaxRate
            // 
            resources.ApplyResources(this.radioButtonTaxRate, "radioButtonTaxRate");
            this.radioButtonTaxRate.Name = "radioButtonTaxRate";
            this.radioButtonTaxRate.UseVisualStyleBackColor = true;
            this.radioButtonTaxRate.CheckedChanged += new System.EventHandler(this.radioButtonTaxRate_CheckedChanged);
            // 
            // tabPageCurrency
            // 
            this.tabPageCurrency.Controls.Add(this.checkBoxZeroPricePrinting);
            this.tabPageCurrency.Controls.Add(this.labelGroupSeparator);
            this.tabPageCurrency.Controls.Add(this.labelDecimalSeparator);
            this.tabPageCurrency.Controls.Add(this.labelCurrencySymbol);
            this.tabPageCurrency.Controls.Add(this.comboBoxGroupSeparator);
            this.tabPageCurrency.Controls.Add(this.comboBoxDecimalSeparator);
            this.tabPageCurrency.Controls.Add(this.comboBoxCurrencySymbol);
            resources.ApplyResources(this.tabPageCurrency, "tabPageCurrency");
            this.tabPageCurrency.Name = "tabPageCurrency";
            this.tabPageCurrency.UseVisualStyleBackColor = true;
            // 
            // checkBoxZeroPricePrinting
            // 
            resources.ApplyResources(this.checkBoxZeroPricePrinting, "checkBoxZeroPricePrinting");
            this.checkBoxZeroPricePrinting.Name = "checkBoxZeroPricePrinting";
            this.checkBoxZeroPricePrinting.UseVisualStyleBackColor = true;
            // 
            // labelGroupSeparator
            // 
            resources.ApplyResources(this.labelGroupSeparator, "labelGroupSeparator");
            this.labelGroupSeparator.Name = "labelGroupSeparator";
            // 
            // labelDecimalSeparator
            // 
            resources.ApplyResources(this.labelDecimalSeparator, "labelDecimalSeparator");
            this.labelDecimalSeparator.Name = "labelDecimalSeparator";
            // 
            // labelCurrencySymbol
            // 
            resources.ApplyResources(this.labelCurrencySymbol, "labelCurrencySymbol");
            this.labelCurrencySymbol.Name = "labelCurrencySymbol";
            // 
            // comboBoxGroupSeparator
            // 
            resources.ApplyResources(this.comboBoxGroupSeparator, "comboBoxGroupSeparator");
            this.comboBoxGroupSeparator.FormattingEnabled = true;
            this.comboBoxGroupSeparator.Name = "comboBoxGroupSeparator";
            // 
            // comboBoxDecimalSeparator
            // 
            resources.ApplyResources(this.comboBoxDecimalSeparator, "comboBoxDecimalSeparator");
            this.comboBoxDecimalSeparator.FormattingEnabled = true;
            this.comboBoxDecimalSeparator.Name = "comboBoxDecimalSeparator";
            // 
            // comboBoxCurrencySymbol
            // 
            resources.ApplyResources(this.comboBoxCurrencySymbol, "comboBoxCurrencySymbol");
            this.comboBoxCurrencySymbol.FormattingEnabled = true;
            this.comboBoxCurrencySymbol.Name = "comboBoxCurrencySymbol";
            // 
            // tabPageDataOutputOption
            // 
            this.tabPageDataOutputOption.Controls.Add(this.textBoxFeature);
            this.tabPageDataOutputOption.Controls.Add(this.labelFeature);
            this.tabPageDataOutputOption.Controls.Add(this.labelWarning);
            this.tabPageDataOutputOption.Controls.Add(this.comboBoxFirmwareVersion);
            this.tabPageDataOutputOption.Controls.Add(this.labelFirmwareVersion);
            this.tabPageDataOutputOption.Controls.Add(this.comboBoxDeviceType);
            this.tabPageDataOutputOption.Controls.Add(this.labelDeviceType);
            this.tabPageDataOutputOption.Controls.Add(this.pictureBoxWarning);
            resources.ApplyResources(this.tabPageDataOutputOption, "tabPageDataOutputOption");
            this.tabPageDataOutputOption.Name = "tabPageDataOutputOption";
            this.tabPageDataOutputOption.UseVisualStyleBackColor = true;
            // 
            // textBoxFeature
            // 
            resources.ApplyResources(this.textBoxFeature, "textBoxFeature");
            this.textBoxFeature.Name = "textBoxFeature";
            this.textBoxFeature.ReadOnly = true;
            // 
            // labelFeature
            // 
            resources.ApplyResources(this.labelFeature, "labelFeature");
            this.labelFeature.Name = "labelFeature";
            // 
            // labelWarning
            // 
            resources.ApplyResources(this.labelWarning, "labelWarning");
            this.labelWarning.Name = "labelWarning";
            // 
            // comboBoxFirmwareVersion
            // 
            resources.ApplyResources(this.comboBoxFirmwareVersion, "comboBoxFirmwareVersion");
            this.comboBoxFirmwareVersion.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxFirmwareVersion.FormattingEnabled = true;
            this.comboBoxFirmwareVersion.Name = "comboBoxFirmwareVersion";
            this.comboBoxFirmwareVersion.SelectionChangeCommitted += new System.EventHandler(this.comboBoxFirmwareVersion_SelectionChangeCommitted);
            // 
            // labelFirmwareVersion
            // 
            resources.ApplyResources(this.labelFirmwareVersion, "labelFirmwareVersion");
            this.labelFirmwareVersion.Name = "labelFirmwareVersion";
            // 
            // comboBoxDeviceType
            // 
            resources.ApplyResources(this.comboBoxDeviceType, "comboBoxDeviceType");
            this.comboBoxDeviceType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDeviceType.FormattingEnabled = true;
            this.comboBoxDeviceType.Name = "comboBoxDeviceType";
            this.comboBoxDeviceType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDeviceType_SelectionChangeCommitted);
            // 
            // labelDeviceType
            // 
            resources.ApplyResources(this.labelDeviceType, "labelDeviceType");
            this.labelDeviceType.Name = "labelDeviceType";
            // 
            // pictureBoxWarning
            // 
            resources.ApplyResources(this.pictureBoxWarning, "pictureBoxWarning");
            this.pictureBoxWarning.Name = "pictureBoxWarning";
            this.pictureBoxWarning.TabStop = false;
            // 
            // tabPageFunction
            // 
            this.tabPageFunction.Controls.Add(this.checkBoxSaveSelectedLayout);
            this.tabPageFunction.Controls.Add(this.lblClearTimingInputValue);
            this.tabPageFunction.Controls.Add(this.comboBoxClearTimingSelectedLayout);
            this.tabPageFunction.Controls.Add(this.checkBoxSearchByMultipleKeywords);
            this.tabPageFunction.Controls.Add(this.groupBoxSearchBarcode);
            this.tabPageFunction.Controls.Add(this.checkBoxSelectMultipleLayout);
            this.tabPageFunction.Controls.Add(this.groupBoxCategory);
            this.tabPageFunction.Controls.Add(this.checkBoxDateTimeAdditionalDayAsOrdinal);
            resources.ApplyResources(this.tabPageFunction, "tabPageFunction");
            this.tabPageFunction.Name = "tabPageFunction";
            this.tabPageFunction.UseVisualStyleBackColor = true;
            // 
            // checkBoxSaveSelectedLayout
            // 
            resources.ApplyResources(this.checkBoxSaveSelectedLayout, "checkBoxSaveSelectedLayout");
            this.checkBoxSaveSelectedLayout.Name = "checkBoxSaveSelectedLayout";
            this.checkBoxSaveSelectedLayout.UseVisualStyleBackColor = true;
            this.checkBoxSaveSelectedLayout.Click += new System.EventHandler(this.checkBoxSaveSelectedLayout_Click);
            // 
            // lblClearTimingInputValue
            // 
            resources.ApplyResources(this.lblClearTimingInputValue, "lblClearTimingInputValue");
            this.lblClearTimingInputValue.Name = "lblClearTimingInputValue";
            // 
            // comboBoxClearTimingSelectedLayout
            // 
            resources.ApplyResources(this.comboBoxClearTimingSelectedLayout, "comboBoxClearTimingSelectedLayout");
            this.comboBoxClearTimingSelectedLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxClearTimingSelectedLayout.FormattingEnabled = true;
            this.comboBoxClearTimingSelectedLayout.Name = "comboBoxClearTimingSelectedLayout";
            this.comboBoxClearTimingSelectedLayout.SelectedIndexChanged += new System.EventHandler(this.comboBoxClearTimingSelectedLayout_SelectionChangeCommitted);
            // 
            // checkBoxSearchByMultipleKeywords
            // 
            resources.ApplyResources(this.checkBoxSearchByMultipleKeywords, "checkBoxSearchByMultipleKeywords");
            this.checkBoxSearchByMultipleKeywords.Name = "checkBoxSearchByMultipleKeywords";
            this.checkBoxSearchByMultipleKeywords.UseVisualStyleBackColor = true;
            this.checkBoxSearchByMultipleKeywords.Click += new System.EventHandler(this.checkBoxSearchByMultipleKeywords_Click);
            // 
            // groupBoxSearchBarcode
            // 
            this.groupBoxSearchBarcode.Controls.Add(this.radioButtonSelectPresetTableField);
            this.groupBoxSearchBarcode.Controls.Add(this.radioButtonCompatibilityModeByFItoolPRO);
            this.groupBoxSearchBarcode.Controls.Add(this.checkBoxUseDataJoinedItemForSearchBarcode);
            resources.ApplyResources(this.groupBoxSearchBarcode, "groupBoxSearchBarcode");
            this.groupBoxSearchBarcode.Name = "groupBoxSearchBarcode";
            this.groupBoxSearchBarcode.TabStop = false;
            // 
            // radioButtonSelectPresetTableField
            // 
            resources.ApplyResources(this.radioButtonSelectPresetTableField, "radioButtonSelectPresetTableField");
            this.radioButtonSelectPresetTableField.Name = "radioButtonSelectPresetTableField";
            this.radioButtonSelectPresetTableField.TabStop = true;
            this.radioButtonSelectPresetTableField.UseVisualStyleBackColor = true;
            this.radioButtonSelectPresetTableField.Click += new System.EventHandler(this.radioButtonSerchBarcode_Click);
            // 
            // radioButtonCompatibilityModeByFItoolPRO
            // 
            resources.ApplyResources(this.radioButtonCompatibilityModeByFItoolPRO, "radioButtonCompatibilityModeByFItoolPRO");
            this.radioButtonCompatibilityModeByFItoolPRO.Name = "radioButtonCompatibilityModeByFItoolPRO";
            this.radioButtonCompatibilityModeByFItoolPRO.TabStop = true;
            this.radioButtonCompatibilityModeByFItoolPRO.UseVisualStyleBackColor = true;
            this.radioButtonCompatibilityModeByFItoolPRO.Click += new System.EventHandler(this.radioButtonSerchBarcode_Click);
            // 
            // checkBoxUseDataJoinedItemForSearchBarcode
            // 
            resources.ApplyResources(this.checkBoxUseDataJoinedItemForSearchBarcode, "checkBoxUseDataJoinedItemForSearchBarcode");
            this.checkBoxUseDataJoinedItemForSearchBarcode.Name = "checkBoxUseDataJoinedItemForSearchBarcode";
            this.checkBoxUseDataJoinedItemForSearchBarcode.UseVisualStyleBackColor = true;
            this.checkBoxUseDataJoinedItemForSearchBarcode.Click += new System.EventHandler(this.checkBoxUseDataJoinedItemForSearchBarcode_Click);
            // 
            // checkBoxSelectMultipleLayout
            // 
            resources.ApplyResources(this.checkBoxSelectMultipleLayout, "checkBoxSelectMultipleLayout");
            this.checkBoxSelectMultipleLayout.Name = "checkBoxSelectMultipleLayout";
            this.checkBoxSelectMultipleLayout.UseVisualStyleBackColor = true;
            this.checkBoxSelectMultipleLayout.Click += new System.EventHandler(this.checkBoxSelectMultipleLayout_Click);
            // 
            // groupBoxCategory
            // 
            this.groupBoxCategory.Controls.Add(this.radioButtonCategory0);
            this.groupBoxCategory.Controls.Add(this.radioButtonCategory3);
            this.groupBoxCategory.Controls.Add(this.radioButtonCategory2);
            this.groupBoxCategory.Controls.Add(this.radioButtonCategory1);
            resources.ApplyResources(this.groupBoxCategory, "groupBoxCategory");
            this.groupBoxCategory.Name = "groupBoxCategory";
            this.groupBoxCategory.TabStop = false;
            // 
            // radioButtonCategory0
            // 
            resources.ApplyResources(this.radioButtonCategory0, "radioButtonCategory0");
            this.radioButtonCategory0.Name = "radioButtonCategory0";
            this.radioButtonCategory0.TabStop = true;
            this.radioButtonCategory0.UseVisualStyleBackColor = true;
            this.radioButtonCategory0.Click += new System.EventHandler(this.radioButtonCategory_Click);
            // 
            // radioButtonCategory3
            // 
            resources.ApplyResources(this.radioButtonCategory3, "radioButtonCategory3");
            this.radioButtonCategory3.Name = "radioButtonCategory3";
            this.radioButtonCategory3.TabStop = true;
            this.radioButtonCategory3.UseVisualStyleBackColor = true;
            this.radioButtonCategory3.Click += new System.EventHandler(this.radioButtonCategory_Click);
            // 
            // radioButtonCategory2
            // 
            resources.ApplyResources(this.radioButtonCategory2, "radioButtonCategory2");
            this.radioButtonCategory2.Name = "radioButtonCategory2";
            this.radioButtonCategory2.TabStop = true;
            this.radioButtonCategory2.UseVisualStyleBackColor = true;
            this.radioButtonCategory2.Click += new System.EventHandler(this.radioButtonCategory_Click);
            // 
            // radioButtonCategory1
            // 
            resources.ApplyResources(this.radioButtonCategory1, "radioButtonCategory1");
            this.radioButtonCategory1.Name = "radioButtonCategory1";
            this.radioButtonCategory1.TabStop = true;
            this.radioButtonCategory1.UseVisualStyleBackColor = true;
            this.radioButtonCategory1.Click += new System.EventHandler(this.radioButtonCategory_Click);
            // 
            // checkBoxDateTimeAdditionalDayAsOrdinal
            // 
            resources.ApplyResources(this.checkBoxDateTimeAdditionalDayAsOrdinal, "checkBoxDateTimeAdditionalDayAsOrdinal");
            this.checkBoxDateTimeAdditionalDayAsOrdinal.Name = "checkBoxDateTimeAdditionalDayAsOrdinal";
            this.checkBoxDateTimeAdditionalDayAsOrdinal.UseVisualStyleBackColor = true;
            this.checkBoxDateTimeAdditionalDayAsOrdinal.Click += new System.EventHandler(this.checkBoxDateTimeAdditionalDayAsOrdinal_Click);
            // 
            // tabPageLayout
            // 
            this.tabPageLayout.Controls.Add(this.pictureBoxFigure);
            this.tabPageLayout.Controls.Add(this.checkBoxUnvisible);
            this.tabPageLayout.Controls.Add(this.comboBoxLayoutType);
            this.tabPageLayout.Controls.Add(this.labelLayoutType);
            resources.ApplyResources(this.tabPageLayout, "tabPageLayout");
            this.tabPageLayout.Name = "tabPageLayout";
            this.tabPageLayout.UseVisualStyleBackColor = true;
            // 
            // pictureBoxFigure
            // 
            resources.ApplyResources(this.pictureBoxFigure, "pictureBoxFigure");
            this.pictureBoxFigure.Cursor = System.Windows.Forms.Cursors.Hand;
            this.pictureBoxFigure.Name = "pictureBoxFigure";
            this.pictureBoxFigure.TabStop = false;
            this.pictureBoxFigure.Click += new System.EventHandler(this.pictureBoxFigure_Click);
            // 
            // checkBoxUnvisible
            // 
            resources.ApplyResources(this.checkBoxUnvisible, "checkBoxUnvisible");
            this.checkBoxUnvisible.Name = "checkBoxUnvisible";
            this.checkBoxUnvisible.UseVisualStyleBackColor = true;
            // 
            // comboBoxLayoutType
            // 
            resources.ApplyResources(this.comboBoxLayoutType, "comboBoxLayoutType");
            this.comboBoxLayoutType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLayoutType.FormattingEnabled = true;
            this.comboBoxLayoutType.Name = "comboBoxLayoutType";
            // 
            // labelLayoutType
            // 
            resources.ApplyResources(this.labelLayoutType, "labelLayoutType");
            this.labelLayoutType.Name = "labelLayoutType";
            // 
            // tabPageCommonSettings
            // 
            this.tabPageCommonSettings.Controls.Add(this.groupBoxVariableTaxRate);
            resources.ApplyResources(this.tabPageCommonSettings, "tabPageCommonSettings");
            this.tabPageCommonSettings.Name = "tabPageCommonSettings";
            this.tabPageCommonSettings.UseVisualStyleBackColor = true;
            // 
            // groupBoxVariableTaxRate
            // 
            this.groupBoxVariableTaxRate.Controls.Add(this.labelVariableTaxRate);
            this.groupBoxVariableTaxRate.Controls.Add(this.labelVariableTaxRateUnit2);
            this.groupBoxVariableTaxRate.Controls.Add(this.numericUpDownVariableTaxRate);
            this.groupBoxVariableTaxRate.Controls.Add(this.labelVariableTaxRateUnit);
            this.groupBoxVariableTaxRate.Controls.Add(this.numericUpDownVariableTaxRate2);
            this.groupBoxVariableTaxRate.Controls.Add(this.labelVariableTaxRate2);
            resources.ApplyResources(this.groupBoxVariableTaxRate, "groupBoxVariableTaxRate");
            this.groupBoxVariableTaxRate.Name = "groupBoxVariableTaxRate";
            this.groupBoxVariableTaxRate.TabStop = false;
            // 
            // labelVariableTaxRate
            // 
            resources.ApplyResources(this.labelVariableTaxRate, "labelVariableTaxRate");
            this.labelVariableTaxRate.Name = "labelVariableTaxRate";
            // 
            // labelVariableTaxRateUnit2
            // 
            resources.ApplyResources(this.labelVariableTaxRateUnit2, "labelVariableTaxRateUnit2");
            this.labelVariableTaxRateUnit2.Name = "labelVariableTaxRateUnit2";
            // 
            // numericUpDownVariableTaxRate
            // 
            resources.ApplyResources(this.numericUpDownVariableTaxRate, "numericUpDownVariableTaxRate");
            this.numericUpDownVariableTaxRate.Name = "numericUpDownVariableTaxRate";
            // 
            // labelVariableTaxRateUnit
            // 
            resources.ApplyResources(this.labelVariableTaxRateUnit, "labelVariableTaxRateUnit");
            this.labelVariableTaxRateUnit.Name = "labelVariableTaxRateUnit";
            // 
            // numericUpDownVariableTaxRate2
            // 
            resources.ApplyResources(this.numericUpDownVariableTaxRate2, "numericUpDownVariableTaxRate2");
            this.numericUpDownVariableTaxRate2.Name = "numericUpDownVariableTaxRate2";
            // 
            // labelVariableTaxRate2
            // 
            resources.ApplyResources(this.labelVariableTaxRate2, "labelVariableTaxRate2");
            this.labelVariableTaxRate2.Name = "labelVariableTaxRate2";
            // 
            // tabPageBaseDate
            // 
            this.tabPageBaseDate.Controls.Add(this.labelLowerLimitWarning);
            this.tabPageBaseDate.Controls.Add(this.pictureBoxLowerLimitWarning);
            this.tabPageBaseDate.Controls.Add(this.panel1);
            this.tabPageBaseDate.Controls.Add(this.labelBaseDateTemporaryChangeRange);
            this.tabPageBaseDate.Controls.Add(this.comboBoxSpecifiedUnit);
            this.tabPageBaseDate.Controls.Add(this.labelSpecifiedUnit);
            this.tabPageBaseDate.Controls.Add(this.panelUpperLimit);
            this.tabPageBaseDate.Controls.Add(this.panelLowerLimit);
            resources.ApplyResources(this.tabPageBaseDate, "tabPageBaseDate");
            this.tabPageBaseDate.Name = "tabPageBaseDate";
            this.tabPageBaseDate.UseVisualStyleBackColor = true;
            // 
            // labelLowerLimitWarning
            // 
            resources.ApplyResources(this.labelLowerLimitWarning, "labelLowerLimitWarning");
            this.labelLowerLimitWarning.Name = "labelLowerLimitWarning";
            // 
            // pictureBoxLowerLimitWarning
            // 
            resources.ApplyResources(this.pictureBoxLowerLimitWarning, "pictureBoxLowerLimitWarning");
            this.pictureBoxLowerLimitWarning.Name = "pictureBoxLowerLimitWarning";
            this.pictureBoxLowerLimitWarning.TabStop = false;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.labelUpperDay);
            this.panel1.Controls.Add(this.labelMinusOneDay);
            this.panel1.Controls.Add(this.labelOneDay);
            this.panel1.Controls.Add(this.labelBasaDateLowerLimit);
            this.panel1.Controls.Add(this.labelBaseDateUpperLimit);
            this.panel1.Controls.Add(this.labelLowerDay);
            this.panel1.Controls.Add(this.labelBaseDateExample);
            this.panel1.Controls.Add(this.pictureBoxBaseDateExplanation);
            this.panel1.Controls.Add(this.labelBaseDateExplanation);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // labelUpperDay
            // 
            resources.ApplyResources(this.labelUpperDay, "labelUpperDay");
            this.labelUpperDay.Name = "labelUpperDay";
            // 
            // labelMinusOneDay
            // 
            resources.ApplyResources(this.labelMinusOneDay, "labelMinusOneDay");
            this.labelMinusOneDay.Name = "labelMinusOneDay";
            // 
            // labelOneDay
            // 
            resources.ApplyResources(this.labelOneDay, "labelOneDay");
            this.labelOneDay.Name = "labelOneDay";
            // 
            // labelBasaDateLowerLimit
            // 
            resources.ApplyResources(this.labelBasaDateLowerLimit, "labelBasaDateLowerLimit");
            this.labelBasaDateLowerLimit.Name = "labelBasaDateLowerLimit";
            // 
            // labelBaseDateUpperLimit
            // 
            resources.ApplyResources(this.labelBaseDateUpperLimit, "labelBaseDateUpperLimit");
            this.labelBaseDateUpperLimit.Name = "labelBaseDateUpperLimit";
            // 
            // labelLowerDay
            // 
            resources.ApplyResources(this.labelLowerDay, "labelLowerDay");
            this.labelLowerDay.Name = "labelLowerDay";
            // 
            // labelBaseDateExample
            // 
            resources.ApplyResources(this.labelBaseDateExample, "labelBaseDateExample");
            this.labelBaseDateExample.Name = "labelBaseDateExample";
            // 
            // pictureBoxBaseDateExplanation
            // 
            resources.ApplyResources(this.pictureBoxBaseDateExplanation, "pictureBoxBaseDateExplanation");
            this.pictureBoxBaseDateExplanation.Name = "pictureBoxBaseDateExplanation";
            this.pictureBoxBaseDateExplanation.TabStop = false;
            // 
            // labelBaseDateExplanation
            // 
            resources.ApplyResources(this.labelBaseDateExplanation, "labelBaseDateExplanation");
            this.labelBaseDateExplanation.Name = "labelBaseDateExplanation";
            // 
            // labelBaseDateTemporaryChangeRange
            // 
            resources.ApplyResources(this.labelBaseDateTemporaryChangeRange, "labelBaseDateTemporaryChangeRange");
            this.labelBaseDateTemporaryChangeRange.Name = "labelBaseDateTemporaryChangeRange";
            // 
            // comboBoxSpecifiedUnit
            // 
            this.comboBoxSpecifiedUnit.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxSpecifiedUnit.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxSpecifiedUnit, "comboBoxSpecifiedUnit");
            this.comboBoxSpecifiedUnit.Name = "comboBoxSpecifiedUnit";
            // 
            // labelSpecifiedUnit
            // 
            resources.ApplyResources(this.labelSpecifiedUnit, "labelSpecifiedUnit");
            this.labelSpecifiedUnit.Name = "labelSpecifiedUnit";
            // 
            // panelUpperLimit
            // 
            this.panelUpperLimit.Controls.Add(this.numericUpDownUpperLimitCheck);
            this.panelUpperLimit.Controls.Add(this.checkBoxUpperLimitCheck);
            this.panelUpperLimit.Controls.Add(this.radioButtonUpperLimitCheckFixed);
            this.panelUpperLimit.Controls.Add(this.radioButtonUpperLimitCheckReference);
            this.panelUpperLimit.Controls.Add(this.comboBoxUpperLimitCheckReference);
            resources.ApplyResources(this.panelUpperLimit, "panelUpperLimit");
            this.panelUpperLimit.Name = "panelUpperLimit";
            // 
            // numericUpDownUpperLimitCheck
            // 
            resources.ApplyResources(this.numericUpDownUpperLimitCheck, "numericUpDownUpperLimitCheck");
            this.numericUpDownUpperLimitCheck.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownUpperLimitCheck.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.numericUpDownUpperLimitCheck.Name = "numericUpDownUpperLimitCheck";
            // 
            // checkBoxUpperLimitCheck
            // 
            resources.ApplyResources(this.checkBoxUpperLimitCheck, "checkBoxUpperLimitCheck");
            this.checkBoxUpperLimitCheck.Name = "checkBoxUpperLimitCheck";
            this.checkBoxUpperLimitCheck.UseVisualStyleBackColor = true;
            this.checkBoxUpperLimitCheck.Click += new System.EventHandler(this.checkBoxUpperLimitCheck_Click);
            // 
            // radioButtonUpperLimitCheckFixed
            // 
            resources.ApplyResources(this.radioButtonUpperLimitCheckFixed, "radioButtonUpperLimitCheckFixed");
            this.radioButtonUpperLimitCheckFixed.Name = "radioButtonUpperLimitCheckFixed";
            this.radioButtonUpperLimitCheckFixed.TabStop = true;
            this.radioButtonUpperLimitCheckFixed.UseVisualStyleBackColor = true;
            this.radioButtonUpperLimitCheckFixed.Click += new System.EventHandler(this.radioButtonUpperLimitCheck_Click);
            // 
            // radioButtonUpperLimitCheckReference
            // 
            resources.ApplyResources(this.radioButtonUpperLimitCheckReference, "radioButtonUpperLimitCheckReference");
            this.radioButtonUpperLimitCheckReference.Name = "radioButtonUpperLimitCheckReference";
            this.radioButtonUpperLimitCheckReference.TabStop = true;
            this.radioButtonUpperLimitCheckReference.UseVisualStyleBackColor = true;
            this.radioButtonUpperLimitCheckReference.Click += new System.EventHandler(this.radioButtonUpperLimitCheck_Click);
            // 
            // comboBoxUpperLimitCheckReference
            // 
            this.comboBoxUpperLimitCheckReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUpperLimitCheckReference.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxUpperLimitCheckReference, "comboBoxUpperLimitCheckReference");
            this.comboBoxUpperLimitCheckReference.Name = "comboBoxUpperLimitCheckReference";
            // 
            // panelLowerLimit
            // 
            this.panelLowerLimit.Controls.Add(this.numericUpDownLowerLimitCheck);
            this.panelLowerLimit.Controls.Add(this.comboBoxLowerLimitCheckReference);
            this.panelLowerLimit.Controls.Add(this.checkBoxLowerLimitCheck);
            this.panelLowerLimit.Controls.Add(this.radioButtonLowerLimitCheckReference);
            this.panelLowerLimit.Controls.Add(this.radioButtonLowerLimitCheckFixed);
            resources.ApplyResources(this.panelLowerLimit, "panelLowerLimit");
            this.panelLowerLimit.Name = "panelLowerLimit";
            // 
            // numericUpDownLowerLimitCheck
            // 
            resources.ApplyResources(this.numericUpDownLowerLimitCheck, "numericUpDownLowerLimitCheck");
            this.numericUpDownLowerLimitCheck.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownLowerLimitCheck.Minimum = new decimal(new int[] {
            999,
            0,
            0,
            -2147483648});
            this.numericUpDownLowerLimitCheck.Name = "numericUpDownLowerLimitCheck";
            // 
            // comboBoxLowerLimitCheckReference
            // 
            this.comboBoxLowerLimitCheckReference.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxLowerLimitCheckReference.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxLowerLimitCheckReference, "comboBoxLowerLimitCheckReference");
            this.comboBoxLowerLimitCheckReference.Name = "comboBoxLowerLimitCheckReference";
            // 
            // checkBoxLowerLimitCheck
            // 
            resources.ApplyResources(this.checkBoxLowerLimitCheck, "checkBoxLowerLimitCheck");
            this.checkBoxLowerLimitCheck.Name = "checkBoxLowerLimitCheck";
            this.checkBoxLowerLimitCheck.UseVisualStyleBackColor = true;
            this.checkBoxLowerLimitCheck.Click += new System.EventHandler(this.checkBoxLowerLimitCheck_Click);
            // 
            // radioButtonLowerLimitCheckReference
            // 
            resources.ApplyResources(this.radioButtonLowerLimitCheckReference, "radioButtonLowerLimitCheckReference");
            this.radioButtonLowerLimitCheckReference.Name = "radioButtonLowerLimitCheckReference";
            this.radioButtonLowerLimitCheckReference.TabStop = true;
            this.radioButtonLowerLimitCheckReference.UseVisualStyleBackColor = true;
            this.radioButtonLowerLimitCheckReference.Click += new System.EventHandler(this.radioButtonLowerLimitCheck_Click);
            // 
            // radioButtonLowerLimitCheckFixed
            // 
            resources.ApplyResources(this.radioButtonLowerLimitCheckFixed, "radioButtonLowerLimitCheckFixed");
            this.radioButtonLowerLimitCheckFixed.Name = "radioButtonLowerLimitCheckFixed";
            this.radioButtonLowerLimitCheckFixed.TabStop = true;
            this.radioButtonLowerLimitCheckFixed.UseVisualStyleBackColor = true;
            this.radioButtonLowerLimitCheckFixed.Click += new System.EventHandler(this.radioButtonLowerLimitCheck_Click);
            // 
            // tabPageExpandedFunction
            // 
            this.tabPageExpandedFunction.Controls.Add(this.buttonExpandedParameterEdit);
            this.tabPageExpandedFunction.Controls.Add(this.checkBoxExpandedParameterUse);
            this.tabPageExpandedFunction.Controls.Add(this.checkBoxConnectionToPeripheralUse);
            resources.ApplyResources(this.tabPageExpandedFunction, "tabPageExpandedFunction");
            this.tabPageExpandedFunction.Name = "tabPageExpandedFunction";
            this.tabPageExpandedFunction.UseVisualStyleBackColor = true;
            // 
            // buttonExpandedParameterEdit
            // 
            resources.ApplyResources(this.buttonExpandedParameterEdit, "buttonExpandedParameterEdit");
            this.buttonExpandedParameterEdit.Name = "buttonExpandedParameterEdit";
            this.buttonExpandedParameterEdit.UseVisualStyleBackColor = true;
            this.buttonExpandedParameterEdit.Click += new System.EventHandler(this.buttonExpandedParameterEdit_Click);
            // 
            // checkBoxExpandedParameterUse
            // 
            resources.ApplyResources(this.checkBoxExpandedParameterUse, "checkBoxExpandedParameterUse");
            this.checkBoxExpandedParameterUse.Name = "checkBoxExpandedParameterUse";
            this.checkBoxExpandedParameterUse.UseVisualStyleBackColor = true;
            this.checkBoxExpandedParameterUse.Click += new System.EventHandler(this.checkBoxExpandedParameterUse_Click);
            // 
            // checkBoxConnectionToPeripheralUse
            // 
            resources.ApplyResources(this.checkBoxConnectionToPeripheralUse, "checkBoxConnectionToPeripheralUse");
            this.checkBoxConnectionToPeripheralUse.Name = "checkBoxConnectionToPeripheralUse";
            this.checkBoxConnectionToPeripheralUse.UseVisualStyleBackColor = true;
            // 
            // tabPageToughArmSettings
            // 
            this.tabPageToughArmSettings.Controls.Add(this.panelConveyorFlow);
            this.tabPageToughArmSettings.Controls.Add(this.panelSettingDirection);
            this.tabPageToughArmSettings.Controls.Add(this.labelUseContainerMasterTable);
            this.tabPageToughArmSettings.Controls.Add(this.checkBoxUseContainerMasterTable);
            this.tabPageToughArmSettings.Controls.Add(this.groupBoxContainerMasterCommonSetting);
            this.tabPageToughArmSettings.Controls.Add(this.groupBoxConveyorFlow);
            this.tabPageToughArmSettings.Controls.Add(this.labelSettingDirection);
            this.tabPageToughArmSettings.Controls.Add(this.labelConveyorFlow);
            resources.ApplyResources(this.tabPageToughArmSettings, "tabPageToughArmSettings");
            this.tabPageToughArmSettings.Name = "tabPageToughArmSettings";
            this.tabPageToughArmSettings.UseVisualStyleBackColor = true;
            // 
            // panelConveyorFlow
            // 
            this.panelConveyorFlow.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panelConveyorFlow.Controls.Add(this.radioButtonRightFlow);
            this.panelConveyorFlow.Controls.Add(this.radioButtonLeftFlow);
            resources.ApplyResources(this.panelConveyorFlow, "panelConveyorFlow");
            this.panelConveyorFlow.Name = "panelConveyorFlow";
            // 
            // radioButtonRightFlow
            // 
            resources.ApplyResources(this.radioButtonRightFlow, "radioButtonRightFlow");
            this.radioButtonRightFlow.Name = "radioButtonRightFlow";
            this.radioButtonRightFlow.TabStop = true;
            this.radioButtonRightFlow.UseVisualStyleBackColor = true;
            // 
            // radioButtonLeftFlow
            // 
            resources.ApplyResources(this.radioButtonLeftFlow, "radioButtonLeftFlow");
            this.radioButtonLeftFlow.Name = "radioButtonLeftFlow";
            this.radioButtonLeftFlow.TabStop = true;
            this.radioButtonLeftFlow.UseVisualStyleBackColor = true;
            // 
            // panelSettingDirection
            // 
            this.panelSettingDirection.BackColor = System.Drawing.SystemColors.MenuBar;
            this.panelSettingDirection.Controls.Add(this.radioButtonBottomPaste);
            this.panelSettingDirection.Controls.Add(this.radioButtonTopPaste);
            resources.ApplyResources(this.panelSettingDirection, "panelSettingDirection");
            this.panelSettingDirection.Name = "panelSettingDirection";
            // 
            // radioButtonBottomPaste
            // 
            resources.ApplyResources(this.radioButtonBottomPaste, "radioButtonBottomPaste");
            this.radioButtonBottomPaste.Name = "radioButtonBottomPaste";
            this.radioButtonBottomPaste.TabStop = true;
            this.radioButtonBottomPaste.UseVisualStyleBackColor = true;
            this.radioButtonBottomPaste.CheckedChanged += new System.EventHandler(this.radioButtonSettingDirection_CheckedChanged);
            // 
            // radioButtonTopPaste
            // 
            resources.ApplyResources(this.radioButtonTopPaste, "radioButtonTopPaste");
            this.radioButtonTopPaste.Name = "radioButtonTopPaste";
            this.radioButtonTopPaste.TabStop = true;
            this.radioButtonTopPaste.UseVisualStyleBackColor = true;
            this.radioButtonTopPaste.CheckedChanged += new System.EventHandler(this.radioButtonSettingDirection_CheckedChanged);
            // 
            // labelUseContainerMasterTable
            // 
            resources.ApplyResources(this.labelUseContainerMasterTable, "labelUseContainerMasterTable");
            this.labelUseContainerMasterTable.Name = "labelUseContainerMasterTable";
            // 
            // checkBoxUseContainerMasterTable
            // 
            resources.ApplyResources(this.checkBoxUseContainerMasterTable, "checkBoxUseContainerMasterTable");
            this.checkBoxUseContainerMasterTable.Name = "checkBoxUseContainerMasterTable";
            this.checkBoxUseContainerMasterTable.UseVisualStyleBackColor = true;
            this.checkBoxUseContainerMasterTable.Click += new System.EventHandler(this.checkBoxUseContainerMasterTable_Click);
            // 
            // groupBoxContainerMasterCommonSetting
            // 
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.comboBoxPasteMethodValue);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelPasteMethod);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelSprayTimerUnit);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelCrimpingTimerUnit);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelConveyorSpeedValueUnit);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.numericUpDownSprayTimerValue);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelConveyorSpeed);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.numericUpDownCrimpingTimerValue);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.numericUpDownConveyorSpeedValue);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelCrimpingTimer);
            this.groupBoxContainerMasterCommonSetting.Controls.Add(this.labelSprayTimer);
            resources.ApplyResources(this.groupBoxContainerMasterCommonSetting, "groupBoxContainerMasterCommonSetting");
            this.groupBoxContainerMasterCommonSetting.Name = "groupBoxContainerMasterCommonSetting";
            this.groupBoxContainerMasterCommonSetting.TabStop = false;
            // 
            // comboBoxPasteMethodValue
            // 
            this.comboBoxPasteMethodValue.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxPasteMethodValue, "comboBoxPasteMethodValue");
            this.comboBoxPasteMethodValue.Name = "comboBoxPasteMethodValue";
            this.comboBoxPasteMethodValue.SelectionChangeCommitted += new System.EventHandler(this.comboBoxPasteMethodValue_SelectionChangeCommitted);
            // 
            // labelPasteMethod
            // 
            resources.ApplyResources(this.labelPasteMethod, "labelPasteMethod");
            this.labelPasteMethod.Name = "labelPasteMethod";
            // 
            // labelSprayTimerUnit
            // 
            resources.ApplyResources(this.labelSprayTimerUnit, "labelSprayTimerUnit");
            this.labelSprayTimerUnit.Name = "labelSprayTimerUnit";
            // 
            // labelCrimpingTimerUnit
            // 
            resources.ApplyResources(this.labelCrimpingTimerUnit, "labelCrimpingTimerUnit");
            this.labelCrimpingTimerUnit.Name = "labelCrimpingTimerUnit";
            // 
            // labelConveyorSpeedValueUnit
            // 
            resources.ApplyResources(this.labelConveyorSpeedValueUnit, "labelConveyorSpeedValueUnit");
            this.labelConveyorSpeedValueUnit.Name = "labelConveyorSpeedValueUnit";
            // 
            // numericUpDownSprayTimerValue
            // 
            resources.ApplyResources(this.numericUpDownSprayTimerValue, "numericUpDownSprayTimerValue");
            this.numericUpDownSprayTimerValue.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDownSprayTimerValue.Name = "numericUpDownSprayTimerValue";
            // 
            // labelConveyorSpeed
            // 
            resources.ApplyResources(this.labelConveyorSpeed, "labelConveyorSpeed");
            this.labelConveyorSpeed.Name = "labelConveyorSpeed";
            // 
            // numericUpDownCrimpingTimerValue
            // 
            resources.ApplyResources(this.numericUpDownCrimpingTimerValue, "numericUpDownCrimpingTimerValue");
            this.numericUpDownCrimpingTimerValue.Maximum = new decimal(new int[] {
            300,
            0,
            0,
            0});
            this.numericUpDownCrimpingTimerValue.Name = "numericUpDownCrimpingTimerValue";
            // 
            // numericUpDownConveyorSpeedValue
            // 
            resources.ApplyResources(this.numericUpDownConveyorSpeedValue, "numericUpDownConveyorSpeedValue");
            this.numericUpDownConveyorSpeedValue.Name = "numericUpDownConveyorSpeedValue";
            // 
            // labelCrimpingTimer
            // 
            resources.ApplyResources(this.labelCrimpingTimer, "labelCrimpingTimer");
            this.labelCrimpingTimer.Name = "labelCrimpingTimer";
            // 
            // labelSprayTimer
            // 
            resources.ApplyResources(this.labelSprayTimer, "labelSprayTimer");
            this.labelSprayTimer.Name = "labelSprayTimer";
            // 
            // groupBoxConveyorFlow
            // 
            resources.ApplyResources(this.groupBoxConveyorFlow, "groupBoxConveyorFlow");
            this.groupBoxConveyorFlow.Name = "groupBoxConveyorFlow";
            this.groupBoxConveyorFlow.TabStop = false;
            // 
            // labelSettingDirection
            // 
            resources.ApplyResources(this.labelSettingDirection, "labelSettingDirection");
            this.labelSettingDirection.Name = "labelSettingDirection";
            // 
            // labelConveyorFlow
            // 
            resources.ApplyResources(this.labelConveyorFlow, "labelConveyorFlow");
            this.labelConveyorFlow.Name = "labelConveyorFlow";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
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
            // BasicSettingsDialog
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.tabControlSettings);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "BasicSettingsDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.BasicSettingsDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.BasicSettingsDialog_FormClosing);
            this.Load += new System.EventHandler(this.BasicSettingsDialog_Load);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.BasicSettingsDialog_HelpRequested);
            this.tabControlSettings.ResumeLayout(false);
            this.tabPagePrinter.ResumeLayout(false);
            this.tabPagePrinter.PerformLayout();
            this.tabPageProjectType.ResumeLayout(false);
            this.tabPageProjectType.PerformLayout();
            this.tabPageSheet.ResumeLayout(false);
            this.tabPageSheet.PerformLayout();
            this.groupBoxIntermediateImark.ResumeLayout(false);
            this.groupBoxIntermediateImark.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection4Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection3Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection2Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSection1Height)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLabelSubTypeDescription)).EndInit();
            this.groupBoxSheetSize.ResumeLayout(false);
            this.groupBoxSheetSize.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHeight)).EndInit();
            this.tabPageRate.ResumeLayout(false);
            this.tabPageRate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownMultiTaxRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDiscountRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTaxRate)).EndInit();
            this.tabPageCurrency.ResumeLayout(false);
            this.tabPageCurrency.PerformLayout();
            this.tabPageDataOutputOption.ResumeLayout(false);
            this.tabPageDataOutputOption.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxWarning)).EndInit();
            this.tabPageFunction.ResumeLayout(false);
            this.tabPageFunction.PerformLayout();
            this.groupBoxSearchBarcode.ResumeLayout(false);
            this.groupBoxSearchBarcode.PerformLayout();
            this.groupBoxCategory.ResumeLayout(false);
            this.groupBoxCategory.PerformLayout();
            this.tabPageLayout.ResumeLayout(false);
            this.tabPageLayout.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxFigure)).EndInit();
            this.tabPageCommonSettings.ResumeLayout(false);
            this.groupBoxVariableTaxRate.ResumeLayout(false);
            this.groupBoxVariableTaxRate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVariableTaxRate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVariableTaxRate2)).EndInit();
            this.tabPageBaseDate.ResumeLayout(false);
            this.tabPageBaseDate.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxLowerLimitWarning)).EndInit();
            this.panel1.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxBaseDateExplanation)).EndInit();
            this.panelUpperLimit.ResumeLayout(false);
            this.panelUpperLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpperLimitCheck)).EndInit();
            this.panelLowerLimit.ResumeLayout(false);
            this.panelLowerLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLowerLimitCheck)).EndInit();
            this.tabPageExpandedFunction.ResumeLayout(false);
            this.tabPageExpandedFunction.PerformLayout();
            this.tabPageToughArmSettings.ResumeLayout(false);
            this.tabPageToughArmSettings.PerformLayout();
            this.panelConveyorFlow.ResumeLayout(false);
            this.panelConveyorFlow.PerformLayout();
            this.panelSettingDirection.ResumeLayout(false);
            this.panelSettingDirection.PerformLayout();
            this.groupBoxContainerMasterCommonSetting.ResumeLayout(false);
            this.groupBoxContainerMasterCommonSetting.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownSprayTimerValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownCrimpingTimerValue)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownConveyorSpeedValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
	}
}
