using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
    public partial class PropertyDataWindow
    {
        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            this.toolTip = new ToolTip(this.components);
            this.tableLayoutPanel = new TableLayoutPanel();
            this.groupBoxCategory = new GroupBox();
            this.groupBoxOutputCommandField = new GroupBox();
            this.checkBoxAddPositionCommand = new CheckBox();
            this.checkBoxPrintableCommandField = new CheckBox();
            this.panelQuantityName = new Panel();
            this.labelQuantityName = new Label();
            this.textBoxQuantityName = new TextBox();
            this.groupBoxDisplayGraphic = new GroupBox();
            this.checkBoxAlignTopGraphic = new CheckBox();
            this.checkBoxAlignMiddleGraphic = new CheckBox();
            this.checkBoxAlignBottomGraphic = new CheckBox();
            this.checkBoxAlignLeftGraphic = new CheckBox();
            this.checkBoxAlignCenterGraphic = new CheckBox();
            this.checkBoxAlignRightGraphic = new CheckBox();
            this.checkBoxReverseGraphic = new CheckBox();
            this.checkBoxPrintableGraphic = new CheckBox();
            this.groupBoxInputMethod = new GroupBox();
            this.buttonInputDetail = new Button();
            this.comboBoxReference = new ComboBox();
            this.radioButtonFixed = new RadioButton();
            this.radioButtonReference = new RadioButton();
            this.radioButtonInput = new RadioButton();
            this.groupBoxSize = new GroupBox();
            this.labelSizeWidthUnit = new Label();
            this.labelSizeHeightUnit = new Label();
            this.numericUpDownSizeWidth = new NumericUpDown();
            this.labelSizeWidth = new Label();
            this.numericUpDownSizeHeight = new NumericUpDown();
            this.labelSizeHeight = new Label();
            this.panelItemNo = new Panel();
            this.labelItemNo = new Label();
            this.numericUpDownItemNo = new NumericUpDown();
            this.groupBoxDisplayBarcode = new GroupBox();
            this.checkBoxPrintableBarcode = new CheckBox();
            this.lblBarRatio = new Label();
            this.cmbBarRatio = new ComboBox();
            this.label6 = new Label();
            this.labelBarHeightUnit = new Label();
            this.cmbEndChar = new ComboBox();
            this.buttonDisplayDetailBarcode1 = new Button();
            this.lblBarcodeType = new Label();
            this.lblEndChar = new Label();
            this.cmbStartChar = new ComboBox();
            this.cmbBarcodeType = new ComboBox();
            this.btnOptionRate = new Button();
            this.lblStartChar = new Label();
            this.lblBarWidth = new Label();
            this.cbxCDAutoAdd = new CheckBox();
            this.cbxCommentAdd = new CheckBox();
            this.labelBarHeight = new Label();
            this.nupBarWidth = new NumericUpDown();
            this.numericUpDownBarHeight = new NumericUpDown();
            this.groupBoxLine = new GroupBox();
            this.buttonLineDetail = new Button();
            this.labelLineWidthUnit = new Label();
            this.labelLineLengthUnit = new Label();
            this.comboBoxLineDirection = new ComboBox();
            this.labelLineDirection = new Label();
            this.numericUpDownLineWidth = new NumericUpDown();
            this.numericUpDownLineLength = new NumericUpDown();
            this.labelLineWidth = new Label();
            this.labelLineLength = new Label();
            this.groupBoxData = new GroupBox();
            this.buttonDataDetail = new Button();
            this.richTextBoxData = new RichTextBox();
            this.checkBoxDataSet = new CheckBox();
            this.groupBoxDisplayField = new GroupBox();
            this.checkBoxAlignEven = new CheckBox();
            this.checkBoxPrintableField = new CheckBox();
            this.checkBoxReverseField = new CheckBox();
            this.checkBoxAlignLeft = new CheckBox();
            this.cbxSide = new CheckBox();
            this.checkBoxAlignCenter = new CheckBox();
            this.checkBoxAlignRight = new CheckBox();
            this.cbxLine = new CheckBox();
            this.cbxZero = new CheckBox();
            this.cmbDisplayFormat = new ComboBox();
            this.buttonDisplayDetailField = new Button();
            this.lblFontPitch = new Label();
            this.lblFormat = new Label();
            this.labelFontWidthUnit = new Label();
            this.nupFontPitch = new NumericUpDown();
            this.cmbFontName = new ComboBox();
            this.lblPitchPt = new Label();
            this.cmbFontWidth = new ComboBox();
            this.lblFontName = new Label();
            this.lblFontWidth = new Label();
            this.labelFontHeightUnit = new Label();
            this.cmbFontHeight = new ComboBox();
            this.lblFontHeight = new Label();
            this.groupBoxOthers = new GroupBox();
            this.checkBoxCalculation = new CheckBox();
            this.checkBoxReferenceObj = new CheckBox();
            this.buttonOthersDetail = new Button();
            this.groupBoxFrame = new GroupBox();
            this.buttonFrameDetail = new Button();
            this.labelFrameCornerRadiusUnit = new Label();
            this.labelFrameWidthUnit = new Label();
            this.numericUpDownFrameWidth = new NumericUpDown();
            this.numericUpDownFrameCornerRadius = new NumericUpDown();
            this.labelFrameWidth = new Label();
            this.labelFrameCornerRadius = new Label();
            this.groupBoxTable = new GroupBox();
            this.buttonTableDetail = new Button();
            this.labelTableCornerRadiusUnit = new Label();
            this.labelTableVerticalLinePosition = new Label();
            this.labelTableHorizontalLinePosition = new Label();
            this.labelTableVerticalLinePositionUnit = new Label();
            this.labelTableHorizontalLinePositionUnit = new Label();
            this.numericUpDownTableVerticalLinePosition = new NumericUpDown();
            this.numericUpDownTableHorizontalLinePosition = new NumericUpDown();
            this.comboBoxTableVerticalLineSelection = new ComboBox();
            this.comboBoxTableHorizontalLineSelection = new ComboBox();
            this.labelTableVerticalLineSelection = new Label();
            this.labelTableHorizontalLineSelection = new Label();
            this.labelTableVerticalLineWidthUnit = new Label();
            this.labelTableHorizontalLineWidthUnit = new Label();
            this.labelTableFrameLineWidthUnit = new Label();
            this.numericUpDownTableFrameLineWidth = new NumericUpDown();
            this.labelTableFrameLineWidth = new Label();
            this.numericUpDownTableVerticalLineWidth = new NumericUpDown();
            this.labelTableVerticalLineWidth = new Label();
            this.numericUpDownTableHorizontalLineWidth = new NumericUpDown();
            this.labelTableHorizontalLineWidth = new Label();
            this.numericUpDownColumnCount = new NumericUpDown();
            this.numericUpDownRowCount = new NumericUpDown();
            this.labelColumnCount = new Label();
            this.labelRowCount = new Label();
            this.numericUpDownTableCornerRadius = new NumericUpDown();
            this.labelTableCornerRadius = new Label();
            this.groupBoxGraphicSize = new GroupBox();
            this.labelGraphicSizeWidthPercent = new Label();
            this.labelGraphicSizeHeightPercent = new Label();
            this.labelGraphicSizeWidthUnit = new Label();
            this.labelGraphicSizeHeightUnit = new Label();
            this.radioButtonGraphicSizeScaled = new RadioButton();
            this.radioButtonGraphicSizeFixed = new RadioButton();
            this.numericUpDownGraphicSizeWidth = new NumericUpDown();
            this.numericUpDownGraphicSizeHeight = new NumericUpDown();
            this.checkBoxGraphicSizeLockAspectRatio = new CheckBox();
            this.labelGraphicSizeHeight = new Label();
            this.numericUpDownGraphicSizeWidthPercent = new NumericUpDown();
            this.numericUpDownGraphicSizeHeightPercent = new NumericUpDown();
            this.labelGraphicSizeWidth = new Label();
            this.groupBoxDisplay = new GroupBox();
            this.checkBoxReverse = new CheckBox();
            this.checkBoxPrintable = new CheckBox();
            this.groupBoxDisplay2DBarcode = new GroupBox();
            this.checkBoxPrintable2DBarcode = new CheckBox();
            this.cmbErrorLevel = new ComboBox();
            this.lblErrorLevel = new Label();
            this.nupCelSize = new NumericUpDown();
            this.lblCelSize = new Label();
            this.buttonDisplayDetailBarcode2 = new Button();
            this.lblBarcodeType2 = new Label();
            this.cmbBarcodeType2Demension = new ComboBox();
            this.panelItemSettings = new Panel();
            this.checkBoxReadOnly = new CheckBox();
            this.buttonSettings = new Button();
            this.panelLayoutEnd = new Panel();
            this.panelItemName = new Panel();
            this.buttonHelp = new Button();
            this.labelItemName = new Label();
            this.textBoxItemName = new TextBox();
            this.groupBoxInputMethodDateTime = new GroupBox();
            this.buttonInputDetailDateTime = new Button();
            this.checkBoxDataSetDateTime = new CheckBox();
            this.checkBoxChangeAtPrintingDateTime = new CheckBox();
            this.comboBoxAdditionalType = new ComboBox();
            this.numericUpDownAdditionalValue = new NumericUpDown();
            this.radioButtonAddDateTime = new RadioButton();
            this.radioButtonNotAddDateTime = new RadioButton();
            this.groupBoxDisplayDateTime = new GroupBox();
            this.buttonDisplayDetailDateTime = new Button();
            this.checkBoxAlignEvenDateTime = new CheckBox();
            this.textBoxDateTimeDelimiter = new TextBox();
            this.labelDateTimeDelimiter = new Label();
            this.labelTimeFormat = new Label();
            this.comboBoxTimeFormat = new ComboBox();
            this.labelFontWidthUnitDateTime = new Label();
            this.checkBoxPrintableDateTime = new CheckBox();
            this.checkBoxReverseDateTime = new CheckBox();
            this.checkBoxAlignLeftDateTime = new CheckBox();
            this.checkBoxAlignCenterDateTime = new CheckBox();
            this.checkBoxAlignRightDateTime = new CheckBox();
            this.comboBoxDateFormat = new ComboBox();
            this.buttonUserDefine = new Button();
            this.labelFontPitchDateTime = new Label();
            this.labelDateFormat = new Label();
            this.numericUpDownFontPitchDateTime = new NumericUpDown();
            this.comboBoxFontNameDateTime = new ComboBox();
            this.labelFontPitchUnitDateTime = new Label();
            this.comboBoxFontWidthDateTime = new ComboBox();
            this.labelFontNameDateTime = new Label();
            this.labelFontWidthDateTime = new Label();
            this.labelFontHeightUnitDateTime = new Label();
            this.comboBoxFontHeightDateTime = new ComboBox();
            this.labelFontHeightDateTime = new Label();
            this.groupBoxDateTimeSettings = new GroupBox();
            this.checkBoxAllowToRefer = new CheckBox();
            this.checkBoxShowAtPrinting = new CheckBox();
            this.checkBoxRealTimePrinting = new CheckBox();
            this.groupBoxSearch = new GroupBox();
            this.labelSearchBarcodeSettingDescription = new Label();
            this.labelSearchBarcodeValue = new Label();
            this.textBoxSearchName = new TextBox();
            this.labelSearchBarcode = new Label();
            this.comboBoxSearchBarcode = new ComboBox();
            this.labelSearchName = new Label();
            this.groupBoxFunctionTable = new GroupBox();
            this.comboBoxTable = new ComboBox();
            this.checkBoxTableConversion = new CheckBox();
            this.groupBoxFunctionSequence = new GroupBox();
            this.radioButtonSequenceSubtraction = new RadioButton();
            this.radioButtonSequenceAddition = new RadioButton();
            this.panelLength = new Panel();
            this.lblLength = new Label();
            this.lblBytes = new Label();
            this.nupInputLength = new NumericUpDown();
            this.labelTableCellMergingDescription = new Label();
            this.groupBoxTableSize = new GroupBox();
            this.labelTableSizeWidthUnit = new Label();
            this.labelTableSizeHeightUnit = new Label();
            this.numericUpDownTableSizeWidth = new NumericUpDown();
            this.labelTableSizeWidth = new Label();
            this.numericUpDownTableSizeHeight = new NumericUpDown();
            this.labelTableSizeHeight = new Label();
            this.panelLayoutDefaultSettings = new Panel();
            this.buttonLayoutDefaultSettings = new Button();
            this.panelPrintHistorySettings = new Panel();
            this.buttonPrintHistorySettings = new Button();
            this.groupBoxDataPresetLayout = new GroupBox();
            this.comboBoxPresetTableDefinition = new ComboBox();
            this.buttonDataDetailPresetLayout = new Button();
            this.richTextBoxDataPresetLayout = new RichTextBox();
            this.checkBoxDataSetPresetLayout = new CheckBox();
            this.groupBoxInputMethodDateTimeAddValueReference = new GroupBox();
            this.groupBoxAddValueReference = new GroupBox();
            this.comboBoxAddValueReferenceItem = new ComboBox();
            this.radioButtonAddValueFieldReference = new RadioButton();
            this.radioButtonAddValueDataSetReference = new RadioButton();
            this.checkBoxAddValueReference = new CheckBox();
            this.buttonInputDetailDateTimeAddValueReference = new Button();
            this.checkBoxChangeAtPrintingDateTimeAddValueReference = new CheckBox();
            this.comboBoxAdditionalTypeAddValueReference = new ComboBox();
            this.numericUpDownAdditionalValueAddValueReference = new NumericUpDown();
            this.radioButtonAddAddValueReference = new RadioButton();
            this.radioButtonNotAddAddValueReference = new RadioButton();
            this.groupBoxDataGraphicField = new GroupBox();
            this.checkBoxDataSetGraphicField = new CheckBox();
            this.comboBoxData = new ComboBox();
            this.groupBoxDataGraphicFieldPresetLayout = new GroupBox();
            this.comboBoxPresetTableDefinitionGraphicField = new ComboBox();
            this.checkBoxDataSetGraphicFieldPresetLayout = new CheckBox();
            this.comboBoxDataPresetLayout = new ComboBox();
            this.groupBoxGraphicSelect = new GroupBox();
            this.comboBoxPresetTableDefinitionGraphic = new ComboBox();
            this.radioButtonGraphicNoDataSet = new RadioButton();
            this.radioButtonGraphicNoFixed = new RadioButton();
            this.radioButtonDirectGraphic = new RadioButton();
            this.buttonSelectGraphic = new Button();
            this.groupBoxGraphicSelectInput = new GroupBox();
            this.buttonClearGraphicInput = new Button();
            this.labelDithering = new Label();
            this.comboBoxGraphicBinarizationMethod = new ComboBox();
            this.checkBoxChangeAtPrintingGraphic = new CheckBox();
            this.comboBoxPresetTableDefinitionGraphicInput = new ComboBox();
            this.radioButtonGraphicNoDataSetInput = new RadioButton();
            this.radioButtonGraphicNoFixedInput = new RadioButton();
            this.radioButtonDirectGraphicInput = new RadioButton();
            this.buttonSelectGraphicInput = new Button();
            this.panelFontEmbedding = new Panel();
            this.checkBoxFontEmbedding = new CheckBox();
            this.groupBoxAditionalFunctionSequence = new GroupBox();
            this.labelCategorySmall = new Label();
            this.labelCategoryMiddle = new Label();
            this.comboBoxCategorySmall = new ComboBox();
            this.comboBoxCategoryMiddle = new ComboBox();
            this.comboBoxCategoryLarge = new ComboBox();
            this.labelCategoryLarge = new Label();
            this.buttonSequenceCountValueReference = new Button();
            this.comboBoxClearTimingSequenceValue = new ComboBox();
            this.lblClearTimingSequenceValue = new Label();
            this.checkBoxSaveSequenceValue = new CheckBox();
            this.lblAddAndSubSequenceValue = new Label();
            this.panelRange = new Panel();
            this.lblRange = new Label();
            this.numericUpDownMaximumSequenceValue = new NumericUpDown();
            this.lblSequenceSep = new Label();
            this.numericUpDownMinimumSequenceValue = new NumericUpDown();
            this.numericUpDownAddAndSubSequenceValue = new ExtendedNumericUpDown();
            this.panelConditionTable = new Panel();
            this.buttonConditionTable = new Button();
            this.panelContainerMaster = new Panel();
            this.labelContainerMaster = new Label();
            this.comboBoxContainerMaster = new ComboBox();
            this.cmbSendTiming = new ComboBox();
            this.lblSendTiming = new Label();
            this.buttonDisplay = new Button();
            this.buttonDisplayDetailGraphic = new Button();
            this.buttonHeightRelativePosition = new Button();
            this.buttonWidthRelative = new Button();
            this.cbxAutoAdjust = new CheckBox();
            this.panelMasterEdit = new Panel();
            this.checkBoxMasterEdit = new CheckBox();
            this.cbxAutoWidthReduction = new CheckBox();
            this.checkBoxSequenceEnterPasswordChange = new CheckBox();
            this.groupBoxPrintOfNumber = new GroupBox();
            this.radioButtonPrintReference = new RadioButton();
            this.radioButtonPrintFixed = new RadioButton();
            this.radioButtonPrintInput = new RadioButton();
            this.comboBoxPrintReference = new ComboBox();
            this.checkBoxPrintDataSet = new CheckBox();
            this.comboBoxDataSetLayout = new ComboBox();
            this.label1 = new Label();
            this.numericUpDown1 = new NumericUpDown();
            this.buttonPrintDetail = new Button();
            ((ISupportInitialize)(this.numericUpDownSizeWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownSizeHeight)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownItemNo)).BeginInit();
            ((ISupportInitialize)(this.nupBarWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownBarHeight)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownLineWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownLineLength)).BeginInit();
            ((ISupportInitialize)(this.nupFontPitch)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownFrameWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownFrameCornerRadius)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableVerticalLinePosition)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableHorizontalLinePosition)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableFrameLineWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableVerticalLineWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableHorizontalLineWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownColumnCount)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownRowCount)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableCornerRadius)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeHeight)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeWidthPercent)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeHeightPercent)).BeginInit();
            ((ISupportInitialize)(this.nupCelSize)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownAdditionalValue)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownFontPitchDateTime)).BeginInit();
            ((ISupportInitialize)(this.nupInputLength)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableSizeWidth)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownTableSizeHeight)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownAdditionalValueAddValueReference)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownMaximumSequenceValue)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownMinimumSequenceValue)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownAddAndSubSequenceValue)).BeginInit();
            ((ISupportInitialize)(this.numericUpDown1)).BeginInit();
            this.tableLayoutPanel.SuspendLayout();
            this.groupBoxCategory.SuspendLayout();
            this.groupBoxOutputCommandField.SuspendLayout();
            this.panelQuantityName.SuspendLayout();
            this.groupBoxDisplayGraphic.SuspendLayout();
            this.groupBoxInputMethod.SuspendLayout();
            this.groupBoxSize.SuspendLayout();
            this.panelItemNo.SuspendLayout();
            this.groupBoxDisplayBarcode.SuspendLayout();
            this.groupBoxLine.SuspendLayout();
            this.groupBoxData.SuspendLayout();
            this.groupBoxDisplayField.SuspendLayout();
            this.groupBoxOthers.SuspendLayout();
            this.groupBoxFrame.SuspendLayout();
            this.groupBoxTable.SuspendLayout();
            this.groupBoxGraphicSize.SuspendLayout();
            this.groupBoxDisplay.SuspendLayout();
            this.groupBoxDisplay2DBarcode.SuspendLayout();
            this.panelItemSettings.SuspendLayout();
            this.panelLayoutEnd.SuspendLayout();
            this.panelItemName.SuspendLayout();
            this.groupBoxInputMethodDateTime.SuspendLayout();
            this.groupBoxDisplayDateTime.SuspendLayout();
            this.groupBoxDateTimeSettings.SuspendLayout();
            this.groupBoxSearch.SuspendLayout();
            this.groupBoxFunctionTable.SuspendLayout();
            this.groupBoxFunctionSequence.SuspendLayout();
            this.panelLength.SuspendLayout();
            this.groupBoxTableSize.SuspendLayout();
            this.panelLayoutDefaultSettings.SuspendLayout();
            this.panelPrintHistorySettings.SuspendLayout();
            this.groupBoxDataPresetLayout.SuspendLayout();
            this.groupBoxInputMethodDateTimeAddValueReference.SuspendLayout();
            this.groupBoxAddValueReference.SuspendLayout();
            this.groupBoxDataGraphicField.SuspendLayout();
            this.groupBoxDataGraphicFieldPresetLayout.SuspendLayout();
            this.groupBoxGraphicSelect.SuspendLayout();
            this.groupBoxGraphicSelectInput.SuspendLayout();
            this.panelFontEmbedding.SuspendLayout();
            this.groupBoxAditionalFunctionSequence.SuspendLayout();
            this.panelRange.SuspendLayout();
            this.panelConditionTable.SuspendLayout();
            this.panelContainerMaster.SuspendLayout();
            this.panelMasterEdit.SuspendLayout();
            this.groupBoxPrintOfNumber.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right)));
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new ColumnStyle(SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panelItemName, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.panelItemNo, 0, 1);
            this.tableLayoutPanel.Controls.Add(this.panelItemSettings, 0, 2);
            this.tableLayoutPanel.Controls.Add(this.groupBoxSearch, 0, 3);
            this.tableLayoutPanel.Controls.Add(this.groupBoxCategory, 0, 4);
            this.tableLayoutPanel.Controls.Add(this.panelQuantityName, 0, 5);
            this.tableLayoutPanel.Controls.Add(this.panelFontEmbedding, 0, 6);
            this.tableLayoutPanel.Controls.Add(this.panelMasterEdit, 0, 7);
            this.tableLayoutPanel.Controls.Add(this.groupBoxInputMethod, 0, 8);
            this.tableLayoutPanel.Controls.Add(this.groupBoxFunctionTable, 0, 9);
            this.tableLayoutPanel.Controls.Add(this.panelLength, 0, 10);
            this.tableLayoutPanel.Controls.Add(this.panelContainerMaster, 0, 11);
            this.tableLayoutPanel.Controls.Add(this.panelRange, 0, 12);
            this.tableLayoutPanel.Controls.Add(this.groupBoxAditionalFunctionSequence, 0, 13);
            this.tableLayoutPanel.Controls.Add(this.groupBoxFunctionSequence, 0, 14);
            this.tableLayoutPanel.Controls.Add(this.groupBoxData, 0, 15);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDataPresetLayout, 0, 16);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDataGraphicField, 0, 17);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDataGraphicFieldPresetLayout, 0, 18);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDisplayField, 0, 19);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDisplayBarcode, 0, 20);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDisplay2DBarcode, 0, 21);
            this.tableLayoutPanel.Controls.Add(this.groupBoxGraphicSelect, 0, 22);
            this.tableLayoutPanel.Controls.Add(this.groupBoxGraphicSelectInput, 0, 23);
            this.tableLayoutPanel.Controls.Add(this.groupBoxSize, 0, 24);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDisplayGraphic, 0, 25);
            this.tableLayoutPanel.Controls.Add(this.groupBoxTableSize, 0, 26);
            this.tableLayoutPanel.Controls.Add(this.groupBoxGraphicSize, 0, 27);
            this.tableLayoutPanel.Controls.Add(this.groupBoxOthers, 0, 28);
            this.tableLayoutPanel.Controls.Add(this.groupBoxLine, 0, 29);
            this.tableLayoutPanel.Controls.Add(this.groupBoxFrame, 0, 30);
            this.tableLayoutPanel.Controls.Add(this.groupBoxTable, 0, 31);
            this.tableLayoutPanel.Controls.Add(this.labelTableCellMergingDescription, 0, 32);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDisplay, 0, 33);
            this.tableLayoutPanel.Controls.Add(this.groupBoxOutputCommandField, 0, 34);
            this.tableLayoutPanel.Controls.Add(this.groupBoxInputMethodDateTime, 0, 35);
            this.tableLayoutPanel.Controls.Add(this.groupBoxInputMethodDateTimeAddValueReference, 0, 36);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDisplayDateTime, 0, 37);
            this.tableLayoutPanel.Controls.Add(this.groupBoxDateTimeSettings, 0, 38);
            this.tableLayoutPanel.Controls.Add(this.groupBoxPrintOfNumber, 0, 39);
            this.tableLayoutPanel.Controls.Add(this.panelConditionTable, 0, 40);
            this.tableLayoutPanel.Controls.Add(this.panelPrintHistorySettings, 0, 41);
            this.tableLayoutPanel.Controls.Add(this.panelLayoutDefaultSettings, 0, 42);
            this.tableLayoutPanel.Controls.Add(this.panelLayoutEnd, 0, 43);
            this.tableLayoutPanel.Location = new Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 44;
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.RowStyles.Add(new RowStyle());
            this.tableLayoutPanel.Size = new Size(296, 4814);
            this.tableLayoutPanel.TabIndex = 0;
            // 
            // groupBoxCategory
            // 
            this.groupBoxCategory.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxCategory.Controls.Add(this.labelCategoryLarge);
            this.groupBoxCategory.Controls.Add(this.comboBoxCategoryLarge);
            this.groupBoxCategory.Controls.Add(this.labelCategoryMiddle);
            this.groupBoxCategory.Controls.Add(this.comboBoxCategoryMiddle);
            this.groupBoxCategory.Controls.Add(this.labelCategorySmall);
            this.groupBoxCategory.Controls.Add(this.comboBoxCategorySmall);
            this.groupBoxCategory.Location = new Point(3, 3);
            this.groupBoxCategory.Name = "groupBoxCategory";
            this.groupBoxCategory.Size = new Size(290, 99);
            this.groupBoxCategory.TabIndex = 4;
            this.groupBoxCategory.Text = "groupBoxCategory";
            this.groupBoxCategory.TabStop = false;
            // 
            // groupBoxOutputCommandField
            // 
            this.groupBoxOutputCommandField.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxOutputCommandField.Controls.Add(this.checkBoxAddPositionCommand);
            this.groupBoxOutputCommandField.Controls.Add(this.checkBoxPrintableCommandField);
            this.groupBoxOutputCommandField.Controls.Add(this.lblSendTiming);
            this.groupBoxOutputCommandField.Controls.Add(this.cmbSendTiming);
            this.groupBoxOutputCommandField.Location = new Point(3, 3);
            this.groupBoxOutputCommandField.Name = "groupBoxOutputCommandField";
            this.groupBoxOutputCommandField.Size = new Size(290, 77);
            this.groupBoxOutputCommandField.TabIndex = 34;
            this.groupBoxOutputCommandField.Text = "groupBoxOutputCommandField";
            this.groupBoxOutputCommandField.TabStop = false;
            // 
            // checkBoxAddPositionCommand
            // 
            this.checkBoxAddPositionCommand.Location = new Point(6, 18);
            this.checkBoxAddPositionCommand.Name = "checkBoxAddPositionCommand";
            this.checkBoxAddPositionCommand.Size = new Size(135, 24);
            this.checkBoxAddPositionCommand.TabIndex = 0;
            this.checkBoxAddPositionCommand.Text = "checkBoxAddPositionCommand";
            this.checkBoxAddPositionCommand.UseVisualStyleBackColor = true;
            this.checkBoxAddPositionCommand.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxPrintableCommandField
            // 
            this.checkBoxPrintableCommandField.Location = new Point(145, 18);
            this.checkBoxPrintableCommandField.Name = "checkBoxPrintableCommandField";
            this.checkBoxPrintableCommandField.Size = new Size(135, 24);
            this.checkBoxPrintableCommandField.TabIndex = 1;
            this.checkBoxPrintableCommandField.Text = "checkBoxPrintableCommandField";
            this.checkBoxPrintableCommandField.UseVisualStyleBackColor = true;
            this.checkBoxPrintableCommandField.Click += new EventHandler(this.CheckBox_Click);
            // 
            // panelQuantityName
            // 
            this.panelQuantityName.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelQuantityName.Controls.Add(this.labelQuantityName);
            this.panelQuantityName.Controls.Add(this.textBoxQuantityName);
            this.panelQuantityName.Location = new Point(3, 3);
            this.panelQuantityName.Name = "panelQuantityName";
            this.panelQuantityName.Size = new Size(290, 28);
            this.panelQuantityName.TabIndex = 5;
            // 
            // labelQuantityName
            // 
            this.labelQuantityName.Location = new Point(3, 3);
            this.labelQuantityName.Name = "labelQuantityName";
            this.labelQuantityName.Size = new Size(90, 21);
            this.labelQuantityName.TabIndex = 0;
            this.labelQuantityName.Text = "labelQuantityName";
            this.labelQuantityName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxQuantityName
            // 
            this.textBoxQuantityName.Location = new Point(97, 3);
            this.textBoxQuantityName.Name = "textBoxQuantityName";
            this.textBoxQuantityName.Size = new Size(180, 20);
            this.textBoxQuantityName.TabIndex = 1;
            this.textBoxQuantityName.Enter += new EventHandler(this.TextBox_Enter);
            this.textBoxQuantityName.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.textBoxQuantityName.Validating += new CancelEventHandler(this.TextBox_Validating);
            // 
            // groupBoxDisplayGraphic
            // 
            this.groupBoxDisplayGraphic.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxAlignLeftGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxAlignCenterGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxAlignRightGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxAlignTopGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxAlignMiddleGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxAlignBottomGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxReverseGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.checkBoxPrintableGraphic);
            this.groupBoxDisplayGraphic.Controls.Add(this.buttonDisplayDetailGraphic);
            this.groupBoxDisplayGraphic.Location = new Point(3, 3);
            this.groupBoxDisplayGraphic.Name = "groupBoxDisplayGraphic";
            this.groupBoxDisplayGraphic.Size = new Size(290, 163);
            this.groupBoxDisplayGraphic.TabIndex = 25;
            this.groupBoxDisplayGraphic.Text = "groupBoxDisplayGraphic";
            this.groupBoxDisplayGraphic.TabStop = false;
            // 
            // checkBoxAlignTopGraphic
            // 
            this.checkBoxAlignTopGraphic.Location = new Point(145, 46);
            this.checkBoxAlignTopGraphic.Name = "checkBoxAlignTopGraphic";
            this.checkBoxAlignTopGraphic.Size = new Size(135, 24);
            this.checkBoxAlignTopGraphic.TabIndex = 3;
            this.checkBoxAlignTopGraphic.Text = "checkBoxAlignTopGraphic";
            this.checkBoxAlignTopGraphic.UseVisualStyleBackColor = true;
            this.checkBoxAlignTopGraphic.Appearance = Appearance.Button;
            this.checkBoxAlignTopGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignMiddleGraphic
            // 
            this.checkBoxAlignMiddleGraphic.Location = new Point(6, 74);
            this.checkBoxAlignMiddleGraphic.Name = "checkBoxAlignMiddleGraphic";
            this.checkBoxAlignMiddleGraphic.Size = new Size(135, 24);
            this.checkBoxAlignMiddleGraphic.TabIndex = 4;
            this.checkBoxAlignMiddleGraphic.Text = "checkBoxAlignMiddleGraphic";
            this.checkBoxAlignMiddleGraphic.UseVisualStyleBackColor = true;
            this.checkBoxAlignMiddleGraphic.Appearance = Appearance.Button;
            this.checkBoxAlignMiddleGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignBottomGraphic
            // 
            this.checkBoxAlignBottomGraphic.Location = new Point(145, 74);
            this.checkBoxAlignBottomGraphic.Name = "checkBoxAlignBottomGraphic";
            this.checkBoxAlignBottomGraphic.Size = new Size(135, 24);
            this.checkBoxAlignBottomGraphic.TabIndex = 5;
            this.checkBoxAlignBottomGraphic.Text = "checkBoxAlignBottomGraphic";
            this.checkBoxAlignBottomGraphic.UseVisualStyleBackColor = true;
            this.checkBoxAlignBottomGraphic.Appearance = Appearance.Button;
            this.checkBoxAlignBottomGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignLeftGraphic
            // 
            this.checkBoxAlignLeftGraphic.Location = new Point(6, 18);
            this.checkBoxAlignLeftGraphic.Name = "checkBoxAlignLeftGraphic";
            this.checkBoxAlignLeftGraphic.Size = new Size(135, 24);
            this.checkBoxAlignLeftGraphic.TabIndex = 0;
            this.checkBoxAlignLeftGraphic.Text = "checkBoxAlignLeftGraphic";
            this.checkBoxAlignLeftGraphic.UseVisualStyleBackColor = true;
            this.checkBoxAlignLeftGraphic.Appearance = Appearance.Button;
            this.checkBoxAlignLeftGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignCenterGraphic
            // 
            this.checkBoxAlignCenterGraphic.Location = new Point(145, 18);
            this.checkBoxAlignCenterGraphic.Name = "checkBoxAlignCenterGraphic";
            this.checkBoxAlignCenterGraphic.Size = new Size(135, 24);
            this.checkBoxAlignCenterGraphic.TabIndex = 1;
            this.checkBoxAlignCenterGraphic.Text = "checkBoxAlignCenterGraphic";
            this.checkBoxAlignCenterGraphic.UseVisualStyleBackColor = true;
            this.checkBoxAlignCenterGraphic.Appearance = Appearance.Button;
            this.checkBoxAlignCenterGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignRightGraphic
            // 
            this.checkBoxAlignRightGraphic.Location = new Point(6, 46);
            this.checkBoxAlignRightGraphic.Name = "checkBoxAlignRightGraphic";
            this.checkBoxAlignRightGraphic.Size = new Size(135, 24);
            this.checkBoxAlignRightGraphic.TabIndex = 2;
            this.checkBoxAlignRightGraphic.Text = "checkBoxAlignRightGraphic";
            this.checkBoxAlignRightGraphic.UseVisualStyleBackColor = true;
            this.checkBoxAlignRightGraphic.Appearance = Appearance.Button;
            this.checkBoxAlignRightGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxReverseGraphic
            // 
            this.checkBoxReverseGraphic.Location = new Point(6, 102);
            this.checkBoxReverseGraphic.Name = "checkBoxReverseGraphic";
            this.checkBoxReverseGraphic.Size = new Size(135, 24);
            this.checkBoxReverseGraphic.TabIndex = 6;
            this.checkBoxReverseGraphic.Text = "checkBoxReverseGraphic";
            this.checkBoxReverseGraphic.UseVisualStyleBackColor = true;
            this.checkBoxReverseGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxPrintableGraphic
            // 
            this.checkBoxPrintableGraphic.Location = new Point(145, 102);
            this.checkBoxPrintableGraphic.Name = "checkBoxPrintableGraphic";
            this.checkBoxPrintableGraphic.Size = new Size(135, 24);
            this.checkBoxPrintableGraphic.TabIndex = 7;
            this.checkBoxPrintableGraphic.Text = "checkBoxPrintableGraphic";
            this.checkBoxPrintableGraphic.UseVisualStyleBackColor = true;
            this.checkBoxPrintableGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxInputMethod
            // 
            this.groupBoxInputMethod.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxInputMethod.Controls.Add(this.radioButtonFixed);
            this.groupBoxInputMethod.Controls.Add(this.radioButtonInput);
            this.groupBoxInputMethod.Controls.Add(this.radioButtonReference);
            this.groupBoxInputMethod.Controls.Add(this.comboBoxReference);
            this.groupBoxInputMethod.Controls.Add(this.buttonInputDetail);
            this.groupBoxInputMethod.Location = new Point(3, 3);
            this.groupBoxInputMethod.Name = "groupBoxInputMethod";
            this.groupBoxInputMethod.Size = new Size(290, 107);
            this.groupBoxInputMethod.TabIndex = 8;
            this.groupBoxInputMethod.Text = "groupBoxInputMethod";
            this.groupBoxInputMethod.TabStop = false;
            // 
            // buttonInputDetail
            // 
            this.buttonInputDetail.Location = new Point(6, 74);
            this.buttonInputDetail.Name = "buttonInputDetail";
            this.buttonInputDetail.Size = new Size(75, 23);
            this.buttonInputDetail.TabIndex = 4;
            this.buttonInputDetail.Text = "buttonInputDetail";
            this.buttonInputDetail.UseVisualStyleBackColor = true;
            this.buttonInputDetail.Click += new EventHandler(this.buttonInputDetail_Click);
            // 
            // comboBoxReference
            // 
            this.comboBoxReference.Location = new Point(145, 46);
            this.comboBoxReference.Name = "comboBoxReference";
            this.comboBoxReference.Size = new Size(130, 21);
            this.comboBoxReference.TabIndex = 3;
            this.comboBoxReference.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxReference.FormattingEnabled = true;
            this.comboBoxReference.SelectedIndexChanged += new EventHandler(this.comboBoxReference_SelectedIndexChanged);
            // 
            // radioButtonFixed
            // 
            this.radioButtonFixed.Location = new Point(6, 18);
            this.radioButtonFixed.Name = "radioButtonFixed";
            this.radioButtonFixed.Size = new Size(135, 24);
            this.radioButtonFixed.TabIndex = 0;
            this.radioButtonFixed.Text = "radioButtonFixed";
            this.radioButtonFixed.UseVisualStyleBackColor = true;
            this.radioButtonFixed.Click += new EventHandler(this.RadioButtonInputMethod_Click);
            // 
            // radioButtonReference
            // 
            this.radioButtonReference.Location = new Point(6, 46);
            this.radioButtonReference.Name = "radioButtonReference";
            this.radioButtonReference.Size = new Size(135, 24);
            this.radioButtonReference.TabIndex = 2;
            this.radioButtonReference.Text = "radioButtonReference";
            this.radioButtonReference.UseVisualStyleBackColor = true;
            this.radioButtonReference.Click += new EventHandler(this.RadioButtonInputMethod_Click);
            // 
            // radioButtonInput
            // 
            this.radioButtonInput.Location = new Point(145, 18);
            this.radioButtonInput.Name = "radioButtonInput";
            this.radioButtonInput.Size = new Size(135, 24);
            this.radioButtonInput.TabIndex = 1;
            this.radioButtonInput.Text = "radioButtonInput";
            this.radioButtonInput.UseVisualStyleBackColor = true;
            this.radioButtonInput.Click += new EventHandler(this.RadioButtonInputMethod_Click);
            // 
            // groupBoxSize
            // 
            this.groupBoxSize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxSize.Controls.Add(this.labelSizeWidth);
            this.groupBoxSize.Controls.Add(this.numericUpDownSizeWidth);
            this.groupBoxSize.Controls.Add(this.labelSizeWidthUnit);
            this.groupBoxSize.Controls.Add(this.labelSizeHeight);
            this.groupBoxSize.Controls.Add(this.numericUpDownSizeHeight);
            this.groupBoxSize.Controls.Add(this.labelSizeHeightUnit);
            this.groupBoxSize.Controls.Add(this.buttonHeightRelativePosition);
            this.groupBoxSize.Location = new Point(3, 3);
            this.groupBoxSize.Name = "groupBoxSize";
            this.groupBoxSize.Size = new Size(290, 101);
            this.groupBoxSize.TabIndex = 24;
            this.groupBoxSize.Text = "groupBoxSize";
            this.groupBoxSize.TabStop = false;
            // 
            // labelSizeWidthUnit
            // 
            this.labelSizeWidthUnit.Location = new Point(174, 18);
            this.labelSizeWidthUnit.Name = "labelSizeWidthUnit";
            this.labelSizeWidthUnit.Size = new Size(90, 21);
            this.labelSizeWidthUnit.TabIndex = 2;
            this.labelSizeWidthUnit.Text = "labelSizeWidthUnit";
            this.labelSizeWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelSizeHeightUnit
            // 
            this.labelSizeHeightUnit.Location = new Point(174, 43);
            this.labelSizeHeightUnit.Name = "labelSizeHeightUnit";
            this.labelSizeHeightUnit.Size = new Size(90, 21);
            this.labelSizeHeightUnit.TabIndex = 5;
            this.labelSizeHeightUnit.Text = "labelSizeHeightUnit";
            this.labelSizeHeightUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownSizeWidth
            // 
            this.numericUpDownSizeWidth.Location = new Point(100, 18);
            this.numericUpDownSizeWidth.Name = "numericUpDownSizeWidth";
            this.numericUpDownSizeWidth.Size = new Size(70, 20);
            this.numericUpDownSizeWidth.TabIndex = 1;
            this.numericUpDownSizeWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownSizeWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownSizeWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownSizeWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownSizeWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownSizeWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelSizeWidth
            // 
            this.labelSizeWidth.Location = new Point(6, 18);
            this.labelSizeWidth.Name = "labelSizeWidth";
            this.labelSizeWidth.Size = new Size(90, 21);
            this.labelSizeWidth.TabIndex = 0;
            this.labelSizeWidth.Text = "labelSizeWidth";
            this.labelSizeWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownSizeHeight
            // 
            this.numericUpDownSizeHeight.Location = new Point(100, 43);
            this.numericUpDownSizeHeight.Name = "numericUpDownSizeHeight";
            this.numericUpDownSizeHeight.Size = new Size(70, 20);
            this.numericUpDownSizeHeight.TabIndex = 4;
            this.numericUpDownSizeHeight.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownSizeHeight.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownSizeHeight.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownSizeHeight.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownSizeHeight.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownSizeHeight.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelSizeHeight
            // 
            this.labelSizeHeight.Location = new Point(6, 43);
            this.labelSizeHeight.Name = "labelSizeHeight";
            this.labelSizeHeight.Size = new Size(90, 21);
            this.labelSizeHeight.TabIndex = 3;
            this.labelSizeHeight.Text = "labelSizeHeight";
            this.labelSizeHeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelItemNo
            // 
            this.panelItemNo.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelItemNo.Controls.Add(this.labelItemNo);
            this.panelItemNo.Controls.Add(this.numericUpDownItemNo);
            this.panelItemNo.Location = new Point(3, 3);
            this.panelItemNo.Name = "panelItemNo";
            this.panelItemNo.Size = new Size(290, 28);
            this.panelItemNo.TabIndex = 1;
            // 
            // labelItemNo
            // 
            this.labelItemNo.Location = new Point(3, 3);
            this.labelItemNo.Name = "labelItemNo";
            this.labelItemNo.Size = new Size(90, 21);
            this.labelItemNo.TabIndex = 0;
            this.labelItemNo.Text = "labelItemNo";
            this.labelItemNo.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownItemNo
            // 
            this.numericUpDownItemNo.Location = new Point(97, 3);
            this.numericUpDownItemNo.Name = "numericUpDownItemNo";
            this.numericUpDownItemNo.Size = new Size(70, 20);
            this.numericUpDownItemNo.TabIndex = 1;
            this.numericUpDownItemNo.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownItemNo.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownItemNo.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownItemNo.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownItemNo.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownItemNo.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // groupBoxDisplayBarcode
            // 
            this.groupBoxDisplayBarcode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDisplayBarcode.Controls.Add(this.lblBarcodeType);
            this.groupBoxDisplayBarcode.Controls.Add(this.cmbBarcodeType);
            this.groupBoxDisplayBarcode.Controls.Add(this.lblBarWidth);
            this.groupBoxDisplayBarcode.Controls.Add(this.nupBarWidth);
            this.groupBoxDisplayBarcode.Controls.Add(this.labelBarHeight);
            this.groupBoxDisplayBarcode.Controls.Add(this.numericUpDownBarHeight);
            this.groupBoxDisplayBarcode.Controls.Add(this.labelBarHeightUnit);
            this.groupBoxDisplayBarcode.Controls.Add(this.lblBarRatio);
            this.groupBoxDisplayBarcode.Controls.Add(this.cmbBarRatio);
            this.groupBoxDisplayBarcode.Controls.Add(this.btnOptionRate);
            this.groupBoxDisplayBarcode.Controls.Add(this.lblStartChar);
            this.groupBoxDisplayBarcode.Controls.Add(this.cmbStartChar);
            this.groupBoxDisplayBarcode.Controls.Add(this.lblEndChar);
            this.groupBoxDisplayBarcode.Controls.Add(this.cmbEndChar);
            this.groupBoxDisplayBarcode.Controls.Add(this.label6);
            this.groupBoxDisplayBarcode.Controls.Add(this.cbxCDAutoAdd);
            this.groupBoxDisplayBarcode.Controls.Add(this.cbxCommentAdd);
            this.groupBoxDisplayBarcode.Controls.Add(this.checkBoxPrintableBarcode);
            this.groupBoxDisplayBarcode.Controls.Add(this.buttonDisplayDetailBarcode1);
            this.groupBoxDisplayBarcode.Location = new Point(3, 3);
            this.groupBoxDisplayBarcode.Name = "groupBoxDisplayBarcode";
            this.groupBoxDisplayBarcode.Size = new Size(290, 259);
            this.groupBoxDisplayBarcode.TabIndex = 20;
            this.groupBoxDisplayBarcode.Text = "groupBoxDisplayBarcode";
            this.groupBoxDisplayBarcode.TabStop = false;
            // 
            // checkBoxPrintableBarcode
            // 
            this.checkBoxPrintableBarcode.Location = new Point(145, 198);
            this.checkBoxPrintableBarcode.Name = "checkBoxPrintableBarcode";
            this.checkBoxPrintableBarcode.Size = new Size(135, 24);
            this.checkBoxPrintableBarcode.TabIndex = 17;
            this.checkBoxPrintableBarcode.Text = "checkBoxPrintableBarcode";
            this.checkBoxPrintableBarcode.UseVisualStyleBackColor = true;
            this.checkBoxPrintableBarcode.Click += new EventHandler(this.CheckBox_Click);
            // 
            // lblBarRatio
            // 
            this.lblBarRatio.Location = new Point(174, 68);
            this.lblBarRatio.Name = "lblBarRatio";
            this.lblBarRatio.Size = new Size(90, 21);
            this.lblBarRatio.TabIndex = 7;
            this.lblBarRatio.Text = "lblBarRatio";
            this.lblBarRatio.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbBarRatio
            // 
            this.cmbBarRatio.Location = new Point(6, 93);
            this.cmbBarRatio.Name = "cmbBarRatio";
            this.cmbBarRatio.Size = new Size(130, 21);
            this.cmbBarRatio.TabIndex = 8;
            this.cmbBarRatio.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBarRatio.FormattingEnabled = true;
            this.cmbBarRatio.SelectionChangeCommitted += new EventHandler(this.cmbBarRatio_SelectionChangeCommitted);
            // 
            // label6
            // 
            this.label6.Location = new Point(6, 170);
            this.label6.Name = "label6";
            this.label6.Size = new Size(90, 21);
            this.label6.TabIndex = 14;
            this.label6.Text = "label6";
            this.label6.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelBarHeightUnit
            // 
            this.labelBarHeightUnit.Location = new Point(80, 68);
            this.labelBarHeightUnit.Name = "labelBarHeightUnit";
            this.labelBarHeightUnit.Size = new Size(90, 21);
            this.labelBarHeightUnit.TabIndex = 6;
            this.labelBarHeightUnit.Text = "labelBarHeightUnit";
            this.labelBarHeightUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbEndChar
            // 
            this.cmbEndChar.Location = new Point(100, 145);
            this.cmbEndChar.Name = "cmbEndChar";
            this.cmbEndChar.Size = new Size(130, 21);
            this.cmbEndChar.TabIndex = 13;
            this.cmbEndChar.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbEndChar.FormattingEnabled = true;
            this.cmbEndChar.SelectionChangeCommitted += new EventHandler(this.cmbEndChar_SelectionChangeCommitted);
            // 
            // buttonDisplayDetailBarcode1
            // 
            this.buttonDisplayDetailBarcode1.Location = new Point(6, 226);
            this.buttonDisplayDetailBarcode1.Name = "buttonDisplayDetailBarcode1";
            this.buttonDisplayDetailBarcode1.Size = new Size(75, 23);
            this.buttonDisplayDetailBarcode1.TabIndex = 18;
            this.buttonDisplayDetailBarcode1.Text = "buttonDisplayDetailBarcode1";
            this.buttonDisplayDetailBarcode1.UseVisualStyleBackColor = true;
            this.buttonDisplayDetailBarcode1.Click += new EventHandler(this.btnBarcodeDetail_Click);
            // 
            // lblBarcodeType
            // 
            this.lblBarcodeType.Location = new Point(6, 18);
            this.lblBarcodeType.Name = "lblBarcodeType";
            this.lblBarcodeType.Size = new Size(90, 21);
            this.lblBarcodeType.TabIndex = 0;
            this.lblBarcodeType.Text = "lblBarcodeType";
            this.lblBarcodeType.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblEndChar
            // 
            this.lblEndChar.Location = new Point(6, 145);
            this.lblEndChar.Name = "lblEndChar";
            this.lblEndChar.Size = new Size(90, 21);
            this.lblEndChar.TabIndex = 12;
            this.lblEndChar.Text = "lblEndChar";
            this.lblEndChar.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbStartChar
            // 
            this.cmbStartChar.Location = new Point(100, 120);
            this.cmbStartChar.Name = "cmbStartChar";
            this.cmbStartChar.Size = new Size(130, 21);
            this.cmbStartChar.TabIndex = 11;
            this.cmbStartChar.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbStartChar.FormattingEnabled = true;
            this.cmbStartChar.SelectionChangeCommitted += new EventHandler(this.cmbStartChar_SelectionChangeCommitted);
            // 
            // cmbBarcodeType
            // 
            this.cmbBarcodeType.Location = new Point(100, 18);
            this.cmbBarcodeType.Name = "cmbBarcodeType";
            this.cmbBarcodeType.Size = new Size(130, 21);
            this.cmbBarcodeType.TabIndex = 1;
            this.cmbBarcodeType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBarcodeType.FormattingEnabled = true;
            this.cmbBarcodeType.SelectionChangeCommitted += new EventHandler(this.cmbBarcodeType_SelectionChangeCommitted);
            // 
            // btnOptionRate
            // 
            this.btnOptionRate.Location = new Point(140, 93);
            this.btnOptionRate.Name = "btnOptionRate";
            this.btnOptionRate.Size = new Size(75, 23);
            this.btnOptionRate.TabIndex = 9;
            this.btnOptionRate.Text = "btnOptionRate";
            this.btnOptionRate.UseVisualStyleBackColor = true;
            this.btnOptionRate.Click += new EventHandler(this.btnOptionRate_Click);
            // 
            // lblStartChar
            // 
            this.lblStartChar.Location = new Point(6, 120);
            this.lblStartChar.Name = "lblStartChar";
            this.lblStartChar.Size = new Size(90, 21);
            this.lblStartChar.TabIndex = 10;
            this.lblStartChar.Text = "lblStartChar";
            this.lblStartChar.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblBarWidth
            // 
            this.lblBarWidth.Location = new Point(6, 43);
            this.lblBarWidth.Name = "lblBarWidth";
            this.lblBarWidth.Size = new Size(90, 21);
            this.lblBarWidth.TabIndex = 2;
            this.lblBarWidth.Text = "lblBarWidth";
            this.lblBarWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cbxCDAutoAdd
            // 
            this.cbxCDAutoAdd.Location = new Point(100, 170);
            this.cbxCDAutoAdd.Name = "cbxCDAutoAdd";
            this.cbxCDAutoAdd.Size = new Size(135, 24);
            this.cbxCDAutoAdd.TabIndex = 15;
            this.cbxCDAutoAdd.Text = "cbxCDAutoAdd";
            this.cbxCDAutoAdd.UseVisualStyleBackColor = true;
            this.cbxCDAutoAdd.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cbxCommentAdd
            // 
            this.cbxCommentAdd.Location = new Point(6, 198);
            this.cbxCommentAdd.Name = "cbxCommentAdd";
            this.cbxCommentAdd.Size = new Size(135, 24);
            this.cbxCommentAdd.TabIndex = 16;
            this.cbxCommentAdd.Text = "cbxCommentAdd";
            this.cbxCommentAdd.UseVisualStyleBackColor = true;
            this.cbxCommentAdd.Click += new EventHandler(this.CheckBox_Click);
            // 
            // labelBarHeight
            // 
            this.labelBarHeight.Location = new Point(174, 43);
            this.labelBarHeight.Name = "labelBarHeight";
            this.labelBarHeight.Size = new Size(90, 21);
            this.labelBarHeight.TabIndex = 4;
            this.labelBarHeight.Text = "labelBarHeight";
            this.labelBarHeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nupBarWidth
            // 
            this.nupBarWidth.Location = new Point(100, 43);
            this.nupBarWidth.Name = "nupBarWidth";
            this.nupBarWidth.Size = new Size(70, 20);
            this.nupBarWidth.TabIndex = 3;
            this.nupBarWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nupBarWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.nupBarWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.nupBarWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.nupBarWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.nupBarWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownBarHeight
            // 
            this.numericUpDownBarHeight.Location = new Point(6, 68);
            this.numericUpDownBarHeight.Name = "numericUpDownBarHeight";
            this.numericUpDownBarHeight.Size = new Size(70, 20);
            this.numericUpDownBarHeight.TabIndex = 5;
            this.numericUpDownBarHeight.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownBarHeight.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownBarHeight.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownBarHeight.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownBarHeight.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownBarHeight.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // groupBoxLine
            // 
            this.groupBoxLine.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxLine.Controls.Add(this.labelLineDirection);
            this.groupBoxLine.Controls.Add(this.comboBoxLineDirection);
            this.groupBoxLine.Controls.Add(this.labelLineWidth);
            this.groupBoxLine.Controls.Add(this.numericUpDownLineWidth);
            this.groupBoxLine.Controls.Add(this.labelLineWidthUnit);
            this.groupBoxLine.Controls.Add(this.labelLineLength);
            this.groupBoxLine.Controls.Add(this.numericUpDownLineLength);
            this.groupBoxLine.Controls.Add(this.labelLineLengthUnit);
            this.groupBoxLine.Controls.Add(this.buttonWidthRelative);
            this.groupBoxLine.Controls.Add(this.buttonLineDetail);
            this.groupBoxLine.Location = new Point(3, 3);
            this.groupBoxLine.Name = "groupBoxLine";
            this.groupBoxLine.Size = new Size(290, 126);
            this.groupBoxLine.TabIndex = 29;
            this.groupBoxLine.Text = "groupBoxLine";
            this.groupBoxLine.TabStop = false;
            // 
            // buttonLineDetail
            // 
            this.buttonLineDetail.Location = new Point(85, 93);
            this.buttonLineDetail.Name = "buttonLineDetail";
            this.buttonLineDetail.Size = new Size(75, 23);
            this.buttonLineDetail.TabIndex = 9;
            this.buttonLineDetail.Text = "buttonLineDetail";
            this.buttonLineDetail.UseVisualStyleBackColor = true;
            this.buttonLineDetail.Click += new EventHandler(this.buttonLineDetail_Click);
            // 
            // labelLineWidthUnit
            // 
            this.labelLineWidthUnit.Location = new Point(174, 43);
            this.labelLineWidthUnit.Name = "labelLineWidthUnit";
            this.labelLineWidthUnit.Size = new Size(90, 21);
            this.labelLineWidthUnit.TabIndex = 4;
            this.labelLineWidthUnit.Text = "labelLineWidthUnit";
            this.labelLineWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelLineLengthUnit
            // 
            this.labelLineLengthUnit.Location = new Point(174, 68);
            this.labelLineLengthUnit.Name = "labelLineLengthUnit";
            this.labelLineLengthUnit.Size = new Size(90, 21);
            this.labelLineLengthUnit.TabIndex = 7;
            this.labelLineLengthUnit.Text = "labelLineLengthUnit";
            this.labelLineLengthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxLineDirection
            // 
            this.comboBoxLineDirection.Location = new Point(100, 18);
            this.comboBoxLineDirection.Name = "comboBoxLineDirection";
            this.comboBoxLineDirection.Size = new Size(130, 21);
            this.comboBoxLineDirection.TabIndex = 1;
            this.comboBoxLineDirection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxLineDirection.FormattingEnabled = true;
            this.comboBoxLineDirection.SelectionChangeCommitted += new EventHandler(this.comboBoxLineDirection_SelectionChangeCommitted);
            // 
            // labelLineDirection
            // 
            this.labelLineDirection.Location = new Point(6, 18);
            this.labelLineDirection.Name = "labelLineDirection";
            this.labelLineDirection.Size = new Size(90, 21);
            this.labelLineDirection.TabIndex = 0;
            this.labelLineDirection.Text = "labelLineDirection";
            this.labelLineDirection.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownLineWidth
            // 
            this.numericUpDownLineWidth.Location = new Point(100, 43);
            this.numericUpDownLineWidth.Name = "numericUpDownLineWidth";
            this.numericUpDownLineWidth.Size = new Size(70, 20);
            this.numericUpDownLineWidth.TabIndex = 3;
            this.numericUpDownLineWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownLineWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownLineWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownLineWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownLineWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownLineWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownLineLength
            // 
            this.numericUpDownLineLength.Location = new Point(100, 68);
            this.numericUpDownLineLength.Name = "numericUpDownLineLength";
            this.numericUpDownLineLength.Size = new Size(70, 20);
            this.numericUpDownLineLength.TabIndex = 6;
            this.numericUpDownLineLength.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownLineLength.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownLineLength.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownLineLength.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownLineLength.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownLineLength.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelLineWidth
            // 
            this.labelLineWidth.Location = new Point(6, 43);
            this.labelLineWidth.Name = "labelLineWidth";
            this.labelLineWidth.Size = new Size(90, 21);
            this.labelLineWidth.TabIndex = 2;
            this.labelLineWidth.Text = "labelLineWidth";
            this.labelLineWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelLineLength
            // 
            this.labelLineLength.Location = new Point(6, 68);
            this.labelLineLength.Name = "labelLineLength";
            this.labelLineLength.Size = new Size(90, 21);
            this.labelLineLength.TabIndex = 5;
            this.labelLineLength.Text = "labelLineLength";
            this.labelLineLength.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxData
            // 
            this.groupBoxData.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxData.Controls.Add(this.richTextBoxData);
            this.groupBoxData.Controls.Add(this.checkBoxDataSet);
            this.groupBoxData.Controls.Add(this.buttonDataDetail);
            this.groupBoxData.Location = new Point(3, 3);
            this.groupBoxData.Name = "groupBoxData";
            this.groupBoxData.Size = new Size(290, 104);
            this.groupBoxData.TabIndex = 15;
            this.groupBoxData.Text = "groupBoxData";
            this.groupBoxData.TabStop = false;
            // 
            // buttonDataDetail
            // 
            this.buttonDataDetail.Location = new Point(145, 70);
            this.buttonDataDetail.Name = "buttonDataDetail";
            this.buttonDataDetail.Size = new Size(75, 23);
            this.buttonDataDetail.TabIndex = 2;
            this.buttonDataDetail.Text = "buttonDataDetail";
            this.buttonDataDetail.UseVisualStyleBackColor = true;
            this.buttonDataDetail.Click += new EventHandler(this.buttonDataDetail_Click);
            // 
            // richTextBoxData
            // 
            this.richTextBoxData.Location = new Point(6, 18);
            this.richTextBoxData.Name = "richTextBoxData";
            this.richTextBoxData.Size = new Size(278, 48);
            this.richTextBoxData.TabIndex = 0;
            this.richTextBoxData.Multiline = true;
            this.richTextBoxData.Enter += new EventHandler(this.richTextBoxData_Enter);
            this.richTextBoxData.KeyDown += new KeyEventHandler(this.richTextBoxData_KeyDown);
            this.richTextBoxData.Validating += new CancelEventHandler(this.richTextBoxData_Validating);
            // 
            // checkBoxDataSet
            // 
            this.checkBoxDataSet.Location = new Point(6, 70);
            this.checkBoxDataSet.Name = "checkBoxDataSet";
            this.checkBoxDataSet.Size = new Size(135, 24);
            this.checkBoxDataSet.TabIndex = 1;
            this.checkBoxDataSet.Text = "checkBoxDataSet";
            this.checkBoxDataSet.UseVisualStyleBackColor = true;
            this.checkBoxDataSet.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxDisplayField
            // 
            this.groupBoxDisplayField.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDisplayField.Controls.Add(this.lblFontName);
            this.groupBoxDisplayField.Controls.Add(this.cmbFontName);
            this.groupBoxDisplayField.Controls.Add(this.lblFontHeight);
            this.groupBoxDisplayField.Controls.Add(this.cmbFontHeight);
            this.groupBoxDisplayField.Controls.Add(this.labelFontHeightUnit);
            this.groupBoxDisplayField.Controls.Add(this.lblFontWidth);
            this.groupBoxDisplayField.Controls.Add(this.cmbFontWidth);
            this.groupBoxDisplayField.Controls.Add(this.labelFontWidthUnit);
            this.groupBoxDisplayField.Controls.Add(this.lblFontPitch);
            this.groupBoxDisplayField.Controls.Add(this.nupFontPitch);
            this.groupBoxDisplayField.Controls.Add(this.lblPitchPt);
            this.groupBoxDisplayField.Controls.Add(this.checkBoxAlignLeft);
            this.groupBoxDisplayField.Controls.Add(this.checkBoxAlignCenter);
            this.groupBoxDisplayField.Controls.Add(this.checkBoxAlignRight);
            this.groupBoxDisplayField.Controls.Add(this.checkBoxAlignEven);
            this.groupBoxDisplayField.Controls.Add(this.cbxZero);
            this.groupBoxDisplayField.Controls.Add(this.cbxSide);
            this.groupBoxDisplayField.Controls.Add(this.cbxLine);
            this.groupBoxDisplayField.Controls.Add(this.cbxAutoAdjust);
            this.groupBoxDisplayField.Controls.Add(this.cbxAutoWidthReduction);
            this.groupBoxDisplayField.Controls.Add(this.lblFormat);
            this.groupBoxDisplayField.Controls.Add(this.cmbDisplayFormat);
            this.groupBoxDisplayField.Controls.Add(this.checkBoxReverseField);
            this.groupBoxDisplayField.Controls.Add(this.checkBoxPrintableField);
            this.groupBoxDisplayField.Controls.Add(this.buttonDisplayDetailField);
            this.groupBoxDisplayField.Location = new Point(3, 3);
            this.groupBoxDisplayField.Name = "groupBoxDisplayField";
            this.groupBoxDisplayField.Size = new Size(290, 345);
            this.groupBoxDisplayField.TabIndex = 19;
            this.groupBoxDisplayField.Text = "groupBoxDisplayField";
            this.groupBoxDisplayField.TabStop = false;
            // 
            // checkBoxAlignEven
            // 
            this.checkBoxAlignEven.Location = new Point(145, 171);
            this.checkBoxAlignEven.Name = "checkBoxAlignEven";
            this.checkBoxAlignEven.Size = new Size(135, 24);
            this.checkBoxAlignEven.TabIndex = 14;
            this.checkBoxAlignEven.Text = "checkBoxAlignEven";
            this.checkBoxAlignEven.UseVisualStyleBackColor = true;
            this.checkBoxAlignEven.Appearance = Appearance.Button;
            this.toolTip.SetToolTip(this.checkBoxAlignEven, "checkBoxAlignEven");
            this.checkBoxAlignEven.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxPrintableField
            // 
            this.checkBoxPrintableField.Location = new Point(6, 311);
            this.checkBoxPrintableField.Name = "checkBoxPrintableField";
            this.checkBoxPrintableField.Size = new Size(135, 24);
            this.checkBoxPrintableField.TabIndex = 23;
            this.checkBoxPrintableField.Text = "checkBoxPrintableField";
            this.checkBoxPrintableField.UseVisualStyleBackColor = true;
            this.checkBoxPrintableField.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxReverseField
            // 
            this.checkBoxReverseField.Location = new Point(140, 283);
            this.checkBoxReverseField.Name = "checkBoxReverseField";
            this.checkBoxReverseField.Size = new Size(135, 24);
            this.checkBoxReverseField.TabIndex = 22;
            this.checkBoxReverseField.Text = "checkBoxReverseField";
            this.checkBoxReverseField.UseVisualStyleBackColor = true;
            this.checkBoxReverseField.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignLeft
            // 
            this.checkBoxAlignLeft.Location = new Point(6, 143);
            this.checkBoxAlignLeft.Name = "checkBoxAlignLeft";
            this.checkBoxAlignLeft.Size = new Size(135, 24);
            this.checkBoxAlignLeft.TabIndex = 11;
            this.checkBoxAlignLeft.Text = "checkBoxAlignLeft";
            this.checkBoxAlignLeft.UseVisualStyleBackColor = true;
            this.checkBoxAlignLeft.Appearance = Appearance.Button;
            this.toolTip.SetToolTip(this.checkBoxAlignLeft, "checkBoxAlignLeft");
            this.checkBoxAlignLeft.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cbxSide
            // 
            this.cbxSide.Location = new Point(145, 199);
            this.cbxSide.Name = "cbxSide";
            this.cbxSide.Size = new Size(135, 24);
            this.cbxSide.TabIndex = 16;
            this.cbxSide.Text = "cbxSide";
            this.cbxSide.UseVisualStyleBackColor = true;
            this.cbxSide.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignCenter
            // 
            this.checkBoxAlignCenter.Location = new Point(145, 143);
            this.checkBoxAlignCenter.Name = "checkBoxAlignCenter";
            this.checkBoxAlignCenter.Size = new Size(135, 24);
            this.checkBoxAlignCenter.TabIndex = 12;
            this.checkBoxAlignCenter.Text = "checkBoxAlignCenter";
            this.checkBoxAlignCenter.UseVisualStyleBackColor = true;
            this.checkBoxAlignCenter.Appearance = Appearance.Button;
            this.toolTip.SetToolTip(this.checkBoxAlignCenter, "checkBoxAlignCenter");
            this.checkBoxAlignCenter.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignRight
            // 
            this.checkBoxAlignRight.Location = new Point(6, 171);
            this.checkBoxAlignRight.Name = "checkBoxAlignRight";
            this.checkBoxAlignRight.Size = new Size(135, 24);
            this.checkBoxAlignRight.TabIndex = 13;
            this.checkBoxAlignRight.Text = "checkBoxAlignRight";
            this.checkBoxAlignRight.UseVisualStyleBackColor = true;
            this.checkBoxAlignRight.Appearance = Appearance.Button;
            this.toolTip.SetToolTip(this.checkBoxAlignRight, "checkBoxAlignRight");
            this.checkBoxAlignRight.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cbxLine
            // 
            this.cbxLine.Location = new Point(6, 227);
            this.cbxLine.Name = "cbxLine";
            this.cbxLine.Size = new Size(135, 24);
            this.cbxLine.TabIndex = 17;
            this.cbxLine.Text = "cbxLine";
            this.cbxLine.UseVisualStyleBackColor = true;
            this.cbxLine.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cbxZero
            // 
            this.cbxZero.Location = new Point(6, 199);
            this.cbxZero.Name = "cbxZero";
            this.cbxZero.Size = new Size(135, 24);
            this.cbxZero.TabIndex = 15;
            this.cbxZero.Text = "cbxZero";
            this.cbxZero.UseVisualStyleBackColor = true;
            this.cbxZero.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cmbDisplayFormat
            // 
            this.cmbDisplayFormat.Location = new Point(6, 283);
            this.cmbDisplayFormat.Name = "cmbDisplayFormat";
            this.cmbDisplayFormat.Size = new Size(130, 21);
            this.cmbDisplayFormat.TabIndex = 21;
            this.cmbDisplayFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbDisplayFormat.FormattingEnabled = true;
            this.cmbDisplayFormat.SelectionChangeCommitted += new EventHandler(this.cmbDisplayFormat_SelectionChangeCommitted);
            // 
            // buttonDisplayDetailField
            // 
            this.buttonDisplayDetailField.Location = new Point(145, 311);
            this.buttonDisplayDetailField.Name = "buttonDisplayDetailField";
            this.buttonDisplayDetailField.Size = new Size(75, 23);
            this.buttonDisplayDetailField.TabIndex = 24;
            this.buttonDisplayDetailField.Text = "buttonDisplayDetailField";
            this.buttonDisplayDetailField.UseVisualStyleBackColor = true;
            this.buttonDisplayDetailField.Click += new EventHandler(this.buttonDisplayDetail_Click);
            // 
            // lblFontPitch
            // 
            this.lblFontPitch.Location = new Point(6, 118);
            this.lblFontPitch.Name = "lblFontPitch";
            this.lblFontPitch.Size = new Size(90, 21);
            this.lblFontPitch.TabIndex = 8;
            this.lblFontPitch.Text = "lblFontPitch";
            this.lblFontPitch.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFormat
            // 
            this.lblFormat.Location = new Point(145, 255);
            this.lblFormat.Name = "lblFormat";
            this.lblFormat.Size = new Size(90, 21);
            this.lblFormat.TabIndex = 20;
            this.lblFormat.Text = "lblFormat";
            this.lblFormat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFontWidthUnit
            // 
            this.labelFontWidthUnit.Location = new Point(140, 93);
            this.labelFontWidthUnit.Name = "labelFontWidthUnit";
            this.labelFontWidthUnit.Size = new Size(90, 21);
            this.labelFontWidthUnit.TabIndex = 7;
            this.labelFontWidthUnit.Text = "labelFontWidthUnit";
            this.labelFontWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nupFontPitch
            // 
            this.nupFontPitch.Location = new Point(100, 118);
            this.nupFontPitch.Name = "nupFontPitch";
            this.nupFontPitch.Size = new Size(70, 20);
            this.nupFontPitch.TabIndex = 9;
            this.nupFontPitch.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nupFontPitch.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.nupFontPitch.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.nupFontPitch.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.nupFontPitch.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.nupFontPitch.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // cmbFontName
            // 
            this.cmbFontName.Location = new Point(100, 18);
            this.cmbFontName.Name = "cmbFontName";
            this.cmbFontName.Size = new Size(130, 21);
            this.cmbFontName.TabIndex = 1;
            this.cmbFontName.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbFontName.FormattingEnabled = true;
            this.cmbFontName.SelectionChangeCommitted += new EventHandler(this.cmbFontName_SelectionChangeCommitted);
            // 
            // lblPitchPt
            // 
            this.lblPitchPt.Location = new Point(174, 118);
            this.lblPitchPt.Name = "lblPitchPt";
            this.lblPitchPt.Size = new Size(90, 21);
            this.lblPitchPt.TabIndex = 10;
            this.lblPitchPt.Text = "lblPitchPt";
            this.lblPitchPt.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbFontWidth
            // 
            this.cmbFontWidth.Location = new Point(6, 93);
            this.cmbFontWidth.Name = "cmbFontWidth";
            this.cmbFontWidth.Size = new Size(130, 21);
            this.cmbFontWidth.TabIndex = 6;
            this.cmbFontWidth.DropDownStyle = ComboBoxStyle.DropDown;
            this.cmbFontWidth.FormattingEnabled = true;
            this.cmbFontWidth.SelectionChangeCommitted += new EventHandler(this.cmbFontWidth_SelectionChangeCommitted);
            this.cmbFontWidth.Validating += new CancelEventHandler(this.cmbFontWidth_Validating);
            this.cmbFontWidth.KeyDown += new KeyEventHandler(this.ComboBox_KeyDown);
            // 
            // lblFontName
            // 
            this.lblFontName.Location = new Point(6, 18);
            this.lblFontName.Name = "lblFontName";
            this.lblFontName.Size = new Size(90, 21);
            this.lblFontName.TabIndex = 0;
            this.lblFontName.Text = "lblFontName";
            this.lblFontName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblFontWidth
            // 
            this.lblFontWidth.Location = new Point(100, 68);
            this.lblFontWidth.Name = "lblFontWidth";
            this.lblFontWidth.Size = new Size(90, 21);
            this.lblFontWidth.TabIndex = 5;
            this.lblFontWidth.Text = "lblFontWidth";
            this.lblFontWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFontHeightUnit
            // 
            this.labelFontHeightUnit.Location = new Point(6, 68);
            this.labelFontHeightUnit.Name = "labelFontHeightUnit";
            this.labelFontHeightUnit.Size = new Size(90, 21);
            this.labelFontHeightUnit.TabIndex = 4;
            this.labelFontHeightUnit.Text = "labelFontHeightUnit";
            this.labelFontHeightUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbFontHeight
            // 
            this.cmbFontHeight.Location = new Point(100, 43);
            this.cmbFontHeight.Name = "cmbFontHeight";
            this.cmbFontHeight.Size = new Size(130, 21);
            this.cmbFontHeight.TabIndex = 3;
            this.cmbFontHeight.DropDownStyle = ComboBoxStyle.DropDown;
            this.cmbFontHeight.FormattingEnabled = true;
            this.cmbFontHeight.SelectionChangeCommitted += new EventHandler(this.cmbFontHeight_SelectionChangeCommitted);
            this.cmbFontHeight.Validating += new CancelEventHandler(this.cmbFontHeight_Validating);
            this.cmbFontHeight.KeyDown += new KeyEventHandler(this.ComboBox_KeyDown);
            // 
            // lblFontHeight
            // 
            this.lblFontHeight.Location = new Point(6, 43);
            this.lblFontHeight.Name = "lblFontHeight";
            this.lblFontHeight.Size = new Size(90, 21);
            this.lblFontHeight.TabIndex = 2;
            this.lblFontHeight.Text = "lblFontHeight";
            this.lblFontHeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxOthers
            // 
            this.groupBoxOthers.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxOthers.Controls.Add(this.checkBoxCalculation);
            this.groupBoxOthers.Controls.Add(this.checkBoxReferenceObj);
            this.groupBoxOthers.Controls.Add(this.buttonOthersDetail);
            this.groupBoxOthers.Location = new Point(3, 3);
            this.groupBoxOthers.Name = "groupBoxOthers";
            this.groupBoxOthers.Size = new Size(290, 79);
            this.groupBoxOthers.TabIndex = 28;
            this.groupBoxOthers.Text = "groupBoxOthers";
            this.groupBoxOthers.TabStop = false;
            // 
            // checkBoxCalculation
            // 
            this.checkBoxCalculation.Location = new Point(6, 18);
            this.checkBoxCalculation.Name = "checkBoxCalculation";
            this.checkBoxCalculation.Size = new Size(135, 24);
            this.checkBoxCalculation.TabIndex = 0;
            this.checkBoxCalculation.Text = "checkBoxCalculation";
            this.checkBoxCalculation.UseVisualStyleBackColor = true;
            this.checkBoxCalculation.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxReferenceObj
            // 
            this.checkBoxReferenceObj.Location = new Point(145, 18);
            this.checkBoxReferenceObj.Name = "checkBoxReferenceObj";
            this.checkBoxReferenceObj.Size = new Size(135, 24);
            this.checkBoxReferenceObj.TabIndex = 1;
            this.checkBoxReferenceObj.Text = "checkBoxReferenceObj";
            this.checkBoxReferenceObj.UseVisualStyleBackColor = true;
            this.checkBoxReferenceObj.Click += new EventHandler(this.CheckBox_Click);
            // 
            // buttonOthersDetail
            // 
            this.buttonOthersDetail.Location = new Point(6, 46);
            this.buttonOthersDetail.Name = "buttonOthersDetail";
            this.buttonOthersDetail.Size = new Size(75, 23);
            this.buttonOthersDetail.TabIndex = 2;
            this.buttonOthersDetail.Text = "buttonOthersDetail";
            this.buttonOthersDetail.UseVisualStyleBackColor = true;
            this.buttonOthersDetail.Click += new EventHandler(this.buttonOthersDetail_Click);
            // 
            // groupBoxFrame
            // 
            this.groupBoxFrame.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxFrame.Controls.Add(this.labelFrameWidth);
            this.groupBoxFrame.Controls.Add(this.numericUpDownFrameWidth);
            this.groupBoxFrame.Controls.Add(this.labelFrameWidthUnit);
            this.groupBoxFrame.Controls.Add(this.labelFrameCornerRadius);
            this.groupBoxFrame.Controls.Add(this.numericUpDownFrameCornerRadius);
            this.groupBoxFrame.Controls.Add(this.labelFrameCornerRadiusUnit);
            this.groupBoxFrame.Controls.Add(this.buttonFrameDetail);
            this.groupBoxFrame.Location = new Point(3, 3);
            this.groupBoxFrame.Name = "groupBoxFrame";
            this.groupBoxFrame.Size = new Size(290, 101);
            this.groupBoxFrame.TabIndex = 30;
            this.groupBoxFrame.Text = "groupBoxFrame";
            this.groupBoxFrame.TabStop = false;
            // 
            // buttonFrameDetail
            // 
            this.buttonFrameDetail.Location = new Point(6, 68);
            this.buttonFrameDetail.Name = "buttonFrameDetail";
            this.buttonFrameDetail.Size = new Size(75, 23);
            this.buttonFrameDetail.TabIndex = 6;
            this.buttonFrameDetail.Text = "buttonFrameDetail";
            this.buttonFrameDetail.UseVisualStyleBackColor = true;
            this.buttonFrameDetail.Click += new EventHandler(this.buttonFrameDetail_Click);
            // 
            // labelFrameCornerRadiusUnit
            // 
            this.labelFrameCornerRadiusUnit.Location = new Point(174, 43);
            this.labelFrameCornerRadiusUnit.Name = "labelFrameCornerRadiusUnit";
            this.labelFrameCornerRadiusUnit.Size = new Size(90, 21);
            this.labelFrameCornerRadiusUnit.TabIndex = 5;
            this.labelFrameCornerRadiusUnit.Text = "labelFrameCornerRadiusUnit";
            this.labelFrameCornerRadiusUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFrameWidthUnit
            // 
            this.labelFrameWidthUnit.Location = new Point(174, 18);
            this.labelFrameWidthUnit.Name = "labelFrameWidthUnit";
            this.labelFrameWidthUnit.Size = new Size(90, 21);
            this.labelFrameWidthUnit.TabIndex = 2;
            this.labelFrameWidthUnit.Text = "labelFrameWidthUnit";
            this.labelFrameWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownFrameWidth
            // 
            this.numericUpDownFrameWidth.Location = new Point(100, 18);
            this.numericUpDownFrameWidth.Name = "numericUpDownFrameWidth";
            this.numericUpDownFrameWidth.Size = new Size(70, 20);
            this.numericUpDownFrameWidth.TabIndex = 1;
            this.numericUpDownFrameWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownFrameWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownFrameWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownFrameWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownFrameWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownFrameWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownFrameCornerRadius
            // 
            this.numericUpDownFrameCornerRadius.Location = new Point(100, 43);
            this.numericUpDownFrameCornerRadius.Name = "numericUpDownFrameCornerRadius";
            this.numericUpDownFrameCornerRadius.Size = new Size(70, 20);
            this.numericUpDownFrameCornerRadius.TabIndex = 4;
            this.numericUpDownFrameCornerRadius.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownFrameCornerRadius.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownFrameCornerRadius.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownFrameCornerRadius.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownFrameCornerRadius.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownFrameCornerRadius.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelFrameWidth
            // 
            this.labelFrameWidth.Location = new Point(6, 18);
            this.labelFrameWidth.Name = "labelFrameWidth";
            this.labelFrameWidth.Size = new Size(90, 21);
            this.labelFrameWidth.TabIndex = 0;
            this.labelFrameWidth.Text = "labelFrameWidth";
            this.labelFrameWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFrameCornerRadius
            // 
            this.labelFrameCornerRadius.Location = new Point(6, 43);
            this.labelFrameCornerRadius.Name = "labelFrameCornerRadius";
            this.labelFrameCornerRadius.Size = new Size(90, 21);
            this.labelFrameCornerRadius.TabIndex = 3;
            this.labelFrameCornerRadius.Text = "labelFrameCornerRadius";
            this.labelFrameCornerRadius.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxTable
            // 
            this.groupBoxTable.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxTable.Controls.Add(this.labelRowCount);
            this.groupBoxTable.Controls.Add(this.numericUpDownRowCount);
            this.groupBoxTable.Controls.Add(this.labelColumnCount);
            this.groupBoxTable.Controls.Add(this.numericUpDownColumnCount);
            this.groupBoxTable.Controls.Add(this.labelTableFrameLineWidth);
            this.groupBoxTable.Controls.Add(this.numericUpDownTableFrameLineWidth);
            this.groupBoxTable.Controls.Add(this.labelTableFrameLineWidthUnit);
            this.groupBoxTable.Controls.Add(this.labelTableHorizontalLineWidth);
            this.groupBoxTable.Controls.Add(this.numericUpDownTableHorizontalLineWidth);
            this.groupBoxTable.Controls.Add(this.labelTableHorizontalLineWidthUnit);
            this.groupBoxTable.Controls.Add(this.labelTableVerticalLineWidth);
            this.groupBoxTable.Controls.Add(this.numericUpDownTableVerticalLineWidth);
            this.groupBoxTable.Controls.Add(this.labelTableVerticalLineWidthUnit);
            this.groupBoxTable.Controls.Add(this.labelTableHorizontalLineSelection);
            this.groupBoxTable.Controls.Add(this.comboBoxTableHorizontalLineSelection);
            this.groupBoxTable.Controls.Add(this.labelTableHorizontalLinePosition);
            this.groupBoxTable.Controls.Add(this.numericUpDownTableHorizontalLinePosition);
            this.groupBoxTable.Controls.Add(this.labelTableHorizontalLinePositionUnit);
            this.groupBoxTable.Controls.Add(this.labelTableVerticalLineSelection);
            this.groupBoxTable.Controls.Add(this.comboBoxTableVerticalLineSelection);
            this.groupBoxTable.Controls.Add(this.labelTableVerticalLinePosition);
            this.groupBoxTable.Controls.Add(this.numericUpDownTableVerticalLinePosition);
            this.groupBoxTable.Controls.Add(this.labelTableVerticalLinePositionUnit);
            this.groupBoxTable.Controls.Add(this.labelTableCornerRadius);
            this.groupBoxTable.Controls.Add(this.numericUpDownTableCornerRadius);
            this.groupBoxTable.Controls.Add(this.labelTableCornerRadiusUnit);
            this.groupBoxTable.Controls.Add(this.buttonTableDetail);
            this.groupBoxTable.Location = new Point(3, 3);
            this.groupBoxTable.Name = "groupBoxTable";
            this.groupBoxTable.Size = new Size(290, 276);
            this.groupBoxTable.TabIndex = 31;
            this.groupBoxTable.Text = "groupBoxTable";
            this.groupBoxTable.TabStop = false;
            // 
            // buttonTableDetail
            // 
            this.buttonTableDetail.Location = new Point(174, 243);
            this.buttonTableDetail.Name = "buttonTableDetail";
            this.buttonTableDetail.Size = new Size(75, 23);
            this.buttonTableDetail.TabIndex = 26;
            this.buttonTableDetail.Text = "buttonTableDetail";
            this.buttonTableDetail.UseVisualStyleBackColor = true;
            this.buttonTableDetail.Click += new EventHandler(this.buttonTableDetail_Click);
            // 
            // labelTableCornerRadiusUnit
            // 
            this.labelTableCornerRadiusUnit.Location = new Point(80, 243);
            this.labelTableCornerRadiusUnit.Name = "labelTableCornerRadiusUnit";
            this.labelTableCornerRadiusUnit.Size = new Size(90, 21);
            this.labelTableCornerRadiusUnit.TabIndex = 25;
            this.labelTableCornerRadiusUnit.Text = "labelTableCornerRadiusUnit";
            this.labelTableCornerRadiusUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableVerticalLinePosition
            // 
            this.labelTableVerticalLinePosition.Location = new Point(140, 193);
            this.labelTableVerticalLinePosition.Name = "labelTableVerticalLinePosition";
            this.labelTableVerticalLinePosition.Size = new Size(90, 21);
            this.labelTableVerticalLinePosition.TabIndex = 20;
            this.labelTableVerticalLinePosition.Text = "labelTableVerticalLinePosition";
            this.labelTableVerticalLinePosition.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableHorizontalLinePosition
            // 
            this.labelTableHorizontalLinePosition.Location = new Point(140, 143);
            this.labelTableHorizontalLinePosition.Name = "labelTableHorizontalLinePosition";
            this.labelTableHorizontalLinePosition.Size = new Size(90, 21);
            this.labelTableHorizontalLinePosition.TabIndex = 15;
            this.labelTableHorizontalLinePosition.Text = "labelTableHorizontalLinePosition";
            this.labelTableHorizontalLinePosition.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableVerticalLinePositionUnit
            // 
            this.labelTableVerticalLinePositionUnit.Location = new Point(80, 218);
            this.labelTableVerticalLinePositionUnit.Name = "labelTableVerticalLinePositionUnit";
            this.labelTableVerticalLinePositionUnit.Size = new Size(90, 21);
            this.labelTableVerticalLinePositionUnit.TabIndex = 22;
            this.labelTableVerticalLinePositionUnit.Text = "labelTableVerticalLinePositionUnit";
            this.labelTableVerticalLinePositionUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableHorizontalLinePositionUnit
            // 
            this.labelTableHorizontalLinePositionUnit.Location = new Point(80, 168);
            this.labelTableHorizontalLinePositionUnit.Name = "labelTableHorizontalLinePositionUnit";
            this.labelTableHorizontalLinePositionUnit.Size = new Size(90, 21);
            this.labelTableHorizontalLinePositionUnit.TabIndex = 17;
            this.labelTableHorizontalLinePositionUnit.Text = "labelTableHorizontalLinePositionUnit";
            this.labelTableHorizontalLinePositionUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableVerticalLinePosition
            // 
            this.numericUpDownTableVerticalLinePosition.Location = new Point(6, 218);
            this.numericUpDownTableVerticalLinePosition.Name = "numericUpDownTableVerticalLinePosition";
            this.numericUpDownTableVerticalLinePosition.Size = new Size(70, 20);
            this.numericUpDownTableVerticalLinePosition.TabIndex = 21;
            this.numericUpDownTableVerticalLinePosition.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableVerticalLinePosition.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableVerticalLinePosition.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableVerticalLinePosition.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableVerticalLinePosition.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableVerticalLinePosition.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownTableHorizontalLinePosition
            // 
            this.numericUpDownTableHorizontalLinePosition.Location = new Point(6, 168);
            this.numericUpDownTableHorizontalLinePosition.Name = "numericUpDownTableHorizontalLinePosition";
            this.numericUpDownTableHorizontalLinePosition.Size = new Size(70, 20);
            this.numericUpDownTableHorizontalLinePosition.TabIndex = 16;
            this.numericUpDownTableHorizontalLinePosition.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableHorizontalLinePosition.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableHorizontalLinePosition.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableHorizontalLinePosition.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableHorizontalLinePosition.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableHorizontalLinePosition.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // comboBoxTableVerticalLineSelection
            // 
            this.comboBoxTableVerticalLineSelection.Location = new Point(6, 193);
            this.comboBoxTableVerticalLineSelection.Name = "comboBoxTableVerticalLineSelection";
            this.comboBoxTableVerticalLineSelection.Size = new Size(130, 21);
            this.comboBoxTableVerticalLineSelection.TabIndex = 19;
            this.comboBoxTableVerticalLineSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTableVerticalLineSelection.FormattingEnabled = true;
            this.comboBoxTableVerticalLineSelection.SelectionChangeCommitted += new EventHandler(this.comboBoxTableVerticalLineSelection_SelectionChangeCommitted);
            // 
            // comboBoxTableHorizontalLineSelection
            // 
            this.comboBoxTableHorizontalLineSelection.Location = new Point(6, 143);
            this.comboBoxTableHorizontalLineSelection.Name = "comboBoxTableHorizontalLineSelection";
            this.comboBoxTableHorizontalLineSelection.Size = new Size(130, 21);
            this.comboBoxTableHorizontalLineSelection.TabIndex = 14;
            this.comboBoxTableHorizontalLineSelection.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTableHorizontalLineSelection.FormattingEnabled = true;
            this.comboBoxTableHorizontalLineSelection.SelectionChangeCommitted += new EventHandler(this.comboBoxTableHorizontalLineSelection_SelectionChangeCommitted);
            // 
            // labelTableVerticalLineSelection
            // 
            this.labelTableVerticalLineSelection.Location = new Point(174, 168);
            this.labelTableVerticalLineSelection.Name = "labelTableVerticalLineSelection";
            this.labelTableVerticalLineSelection.Size = new Size(90, 21);
            this.labelTableVerticalLineSelection.TabIndex = 18;
            this.labelTableVerticalLineSelection.Text = "labelTableVerticalLineSelection";
            this.labelTableVerticalLineSelection.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableHorizontalLineSelection
            // 
            this.labelTableHorizontalLineSelection.Location = new Point(100, 118);
            this.labelTableHorizontalLineSelection.Name = "labelTableHorizontalLineSelection";
            this.labelTableHorizontalLineSelection.Size = new Size(90, 21);
            this.labelTableHorizontalLineSelection.TabIndex = 13;
            this.labelTableHorizontalLineSelection.Text = "labelTableHorizontalLineSelection";
            this.labelTableHorizontalLineSelection.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableVerticalLineWidthUnit
            // 
            this.labelTableVerticalLineWidthUnit.Location = new Point(6, 118);
            this.labelTableVerticalLineWidthUnit.Name = "labelTableVerticalLineWidthUnit";
            this.labelTableVerticalLineWidthUnit.Size = new Size(90, 21);
            this.labelTableVerticalLineWidthUnit.TabIndex = 12;
            this.labelTableVerticalLineWidthUnit.Text = "labelTableVerticalLineWidthUnit";
            this.labelTableVerticalLineWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableHorizontalLineWidthUnit
            // 
            this.labelTableHorizontalLineWidthUnit.Location = new Point(6, 93);
            this.labelTableHorizontalLineWidthUnit.Name = "labelTableHorizontalLineWidthUnit";
            this.labelTableHorizontalLineWidthUnit.Size = new Size(90, 21);
            this.labelTableHorizontalLineWidthUnit.TabIndex = 9;
            this.labelTableHorizontalLineWidthUnit.Text = "labelTableHorizontalLineWidthUnit";
            this.labelTableHorizontalLineWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableFrameLineWidthUnit
            // 
            this.labelTableFrameLineWidthUnit.Location = new Point(6, 68);
            this.labelTableFrameLineWidthUnit.Name = "labelTableFrameLineWidthUnit";
            this.labelTableFrameLineWidthUnit.Size = new Size(90, 21);
            this.labelTableFrameLineWidthUnit.TabIndex = 6;
            this.labelTableFrameLineWidthUnit.Text = "labelTableFrameLineWidthUnit";
            this.labelTableFrameLineWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableFrameLineWidth
            // 
            this.numericUpDownTableFrameLineWidth.Location = new Point(174, 43);
            this.numericUpDownTableFrameLineWidth.Name = "numericUpDownTableFrameLineWidth";
            this.numericUpDownTableFrameLineWidth.Size = new Size(70, 20);
            this.numericUpDownTableFrameLineWidth.TabIndex = 5;
            this.numericUpDownTableFrameLineWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableFrameLineWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableFrameLineWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableFrameLineWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableFrameLineWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableFrameLineWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableFrameLineWidth
            // 
            this.labelTableFrameLineWidth.Location = new Point(80, 43);
            this.labelTableFrameLineWidth.Name = "labelTableFrameLineWidth";
            this.labelTableFrameLineWidth.Size = new Size(90, 21);
            this.labelTableFrameLineWidth.TabIndex = 4;
            this.labelTableFrameLineWidth.Text = "labelTableFrameLineWidth";
            this.labelTableFrameLineWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableVerticalLineWidth
            // 
            this.numericUpDownTableVerticalLineWidth.Location = new Point(194, 93);
            this.numericUpDownTableVerticalLineWidth.Name = "numericUpDownTableVerticalLineWidth";
            this.numericUpDownTableVerticalLineWidth.Size = new Size(70, 20);
            this.numericUpDownTableVerticalLineWidth.TabIndex = 11;
            this.numericUpDownTableVerticalLineWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableVerticalLineWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableVerticalLineWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableVerticalLineWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableVerticalLineWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableVerticalLineWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableVerticalLineWidth
            // 
            this.labelTableVerticalLineWidth.Location = new Point(100, 93);
            this.labelTableVerticalLineWidth.Name = "labelTableVerticalLineWidth";
            this.labelTableVerticalLineWidth.Size = new Size(90, 21);
            this.labelTableVerticalLineWidth.TabIndex = 10;
            this.labelTableVerticalLineWidth.Text = "labelTableVerticalLineWidth";
            this.labelTableVerticalLineWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableHorizontalLineWidth
            // 
            this.numericUpDownTableHorizontalLineWidth.Location = new Point(194, 68);
            this.numericUpDownTableHorizontalLineWidth.Name = "numericUpDownTableHorizontalLineWidth";
            this.numericUpDownTableHorizontalLineWidth.Size = new Size(70, 20);
            this.numericUpDownTableHorizontalLineWidth.TabIndex = 8;
            this.numericUpDownTableHorizontalLineWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableHorizontalLineWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableHorizontalLineWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableHorizontalLineWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableHorizontalLineWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableHorizontalLineWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableHorizontalLineWidth
            // 
            this.labelTableHorizontalLineWidth.Location = new Point(100, 68);
            this.labelTableHorizontalLineWidth.Name = "labelTableHorizontalLineWidth";
            this.labelTableHorizontalLineWidth.Size = new Size(90, 21);
            this.labelTableHorizontalLineWidth.TabIndex = 7;
            this.labelTableHorizontalLineWidth.Text = "labelTableHorizontalLineWidth";
            this.labelTableHorizontalLineWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownColumnCount
            // 
            this.numericUpDownColumnCount.Location = new Point(6, 43);
            this.numericUpDownColumnCount.Name = "numericUpDownColumnCount";
            this.numericUpDownColumnCount.Size = new Size(70, 20);
            this.numericUpDownColumnCount.TabIndex = 3;
            this.numericUpDownColumnCount.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownColumnCount.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownColumnCount.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownColumnCount.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownColumnCount.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownColumnCount.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownRowCount
            // 
            this.numericUpDownRowCount.Location = new Point(100, 18);
            this.numericUpDownRowCount.Name = "numericUpDownRowCount";
            this.numericUpDownRowCount.Size = new Size(70, 20);
            this.numericUpDownRowCount.TabIndex = 1;
            this.numericUpDownRowCount.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownRowCount.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownRowCount.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownRowCount.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownRowCount.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownRowCount.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelColumnCount
            // 
            this.labelColumnCount.Location = new Point(174, 18);
            this.labelColumnCount.Name = "labelColumnCount";
            this.labelColumnCount.Size = new Size(90, 21);
            this.labelColumnCount.TabIndex = 2;
            this.labelColumnCount.Text = "labelColumnCount";
            this.labelColumnCount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelRowCount
            // 
            this.labelRowCount.Location = new Point(6, 18);
            this.labelRowCount.Name = "labelRowCount";
            this.labelRowCount.Size = new Size(90, 21);
            this.labelRowCount.TabIndex = 0;
            this.labelRowCount.Text = "labelRowCount";
            this.labelRowCount.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableCornerRadius
            // 
            this.numericUpDownTableCornerRadius.Location = new Point(6, 243);
            this.numericUpDownTableCornerRadius.Name = "numericUpDownTableCornerRadius";
            this.numericUpDownTableCornerRadius.Size = new Size(70, 20);
            this.numericUpDownTableCornerRadius.TabIndex = 24;
            this.numericUpDownTableCornerRadius.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableCornerRadius.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableCornerRadius.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableCornerRadius.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableCornerRadius.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableCornerRadius.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableCornerRadius
            // 
            this.labelTableCornerRadius.Location = new Point(174, 218);
            this.labelTableCornerRadius.Name = "labelTableCornerRadius";
            this.labelTableCornerRadius.Size = new Size(90, 21);
            this.labelTableCornerRadius.TabIndex = 23;
            this.labelTableCornerRadius.Text = "labelTableCornerRadius";
            this.labelTableCornerRadius.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxGraphicSize
            // 
            this.groupBoxGraphicSize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxGraphicSize.Controls.Add(this.radioButtonGraphicSizeFixed);
            this.groupBoxGraphicSize.Controls.Add(this.radioButtonGraphicSizeScaled);
            this.groupBoxGraphicSize.Controls.Add(this.labelGraphicSizeWidth);
            this.groupBoxGraphicSize.Controls.Add(this.numericUpDownGraphicSizeWidth);
            this.groupBoxGraphicSize.Controls.Add(this.labelGraphicSizeWidthUnit);
            this.groupBoxGraphicSize.Controls.Add(this.numericUpDownGraphicSizeWidthPercent);
            this.groupBoxGraphicSize.Controls.Add(this.labelGraphicSizeWidthPercent);
            this.groupBoxGraphicSize.Controls.Add(this.labelGraphicSizeHeight);
            this.groupBoxGraphicSize.Controls.Add(this.numericUpDownGraphicSizeHeight);
            this.groupBoxGraphicSize.Controls.Add(this.labelGraphicSizeHeightUnit);
            this.groupBoxGraphicSize.Controls.Add(this.numericUpDownGraphicSizeHeightPercent);
            this.groupBoxGraphicSize.Controls.Add(this.labelGraphicSizeHeightPercent);
            this.groupBoxGraphicSize.Controls.Add(this.checkBoxGraphicSizeLockAspectRatio);
            this.groupBoxGraphicSize.Location = new Point(3, 3);
            this.groupBoxGraphicSize.Name = "groupBoxGraphicSize";
            this.groupBoxGraphicSize.Size = new Size(290, 155);
            this.groupBoxGraphicSize.TabIndex = 27;
            this.groupBoxGraphicSize.Text = "groupBoxGraphicSize";
            this.groupBoxGraphicSize.TabStop = false;
            // 
            // labelGraphicSizeWidthPercent
            // 
            this.labelGraphicSizeWidthPercent.Location = new Point(80, 71);
            this.labelGraphicSizeWidthPercent.Name = "labelGraphicSizeWidthPercent";
            this.labelGraphicSizeWidthPercent.Size = new Size(90, 21);
            this.labelGraphicSizeWidthPercent.TabIndex = 6;
            this.labelGraphicSizeWidthPercent.Text = "labelGraphicSizeWidthPercent";
            this.labelGraphicSizeWidthPercent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelGraphicSizeHeightPercent
            // 
            this.labelGraphicSizeHeightPercent.Location = new Point(6, 121);
            this.labelGraphicSizeHeightPercent.Name = "labelGraphicSizeHeightPercent";
            this.labelGraphicSizeHeightPercent.Size = new Size(90, 21);
            this.labelGraphicSizeHeightPercent.TabIndex = 11;
            this.labelGraphicSizeHeightPercent.Text = "labelGraphicSizeHeightPercent";
            this.labelGraphicSizeHeightPercent.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelGraphicSizeWidthUnit
            // 
            this.labelGraphicSizeWidthUnit.Location = new Point(174, 46);
            this.labelGraphicSizeWidthUnit.Name = "labelGraphicSizeWidthUnit";
            this.labelGraphicSizeWidthUnit.Size = new Size(90, 21);
            this.labelGraphicSizeWidthUnit.TabIndex = 4;
            this.labelGraphicSizeWidthUnit.Text = "labelGraphicSizeWidthUnit";
            this.labelGraphicSizeWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelGraphicSizeHeightUnit
            // 
            this.labelGraphicSizeHeightUnit.Location = new Point(80, 96);
            this.labelGraphicSizeHeightUnit.Name = "labelGraphicSizeHeightUnit";
            this.labelGraphicSizeHeightUnit.Size = new Size(90, 21);
            this.labelGraphicSizeHeightUnit.TabIndex = 9;
            this.labelGraphicSizeHeightUnit.Text = "labelGraphicSizeHeightUnit";
            this.labelGraphicSizeHeightUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // radioButtonGraphicSizeScaled
            // 
            this.radioButtonGraphicSizeScaled.Location = new Point(145, 18);
            this.radioButtonGraphicSizeScaled.Name = "radioButtonGraphicSizeScaled";
            this.radioButtonGraphicSizeScaled.Size = new Size(135, 24);
            this.radioButtonGraphicSizeScaled.TabIndex = 1;
            this.radioButtonGraphicSizeScaled.Text = "radioButtonGraphicSizeScaled";
            this.radioButtonGraphicSizeScaled.UseVisualStyleBackColor = true;
            this.radioButtonGraphicSizeScaled.CheckedChanged += new EventHandler(this.RadioButtonPrecisionPriority_CheckedChanged);
            // 
            // radioButtonGraphicSizeFixed
            // 
            this.radioButtonGraphicSizeFixed.Location = new Point(6, 18);
            this.radioButtonGraphicSizeFixed.Name = "radioButtonGraphicSizeFixed";
            this.radioButtonGraphicSizeFixed.Size = new Size(135, 24);
            this.radioButtonGraphicSizeFixed.TabIndex = 0;
            this.radioButtonGraphicSizeFixed.Text = "radioButtonGraphicSizeFixed";
            this.radioButtonGraphicSizeFixed.UseVisualStyleBackColor = true;
            this.radioButtonGraphicSizeFixed.CheckedChanged += new EventHandler(this.RadioButtonPrecisionPriority_CheckedChanged);
            // 
            // numericUpDownGraphicSizeWidth
            // 
            this.numericUpDownGraphicSizeWidth.Location = new Point(100, 46);
            this.numericUpDownGraphicSizeWidth.Name = "numericUpDownGraphicSizeWidth";
            this.numericUpDownGraphicSizeWidth.Size = new Size(70, 20);
            this.numericUpDownGraphicSizeWidth.TabIndex = 3;
            this.numericUpDownGraphicSizeWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownGraphicSizeWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownGraphicSizeWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownGraphicSizeWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownGraphicSizeWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownGraphicSizeWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownGraphicSizeHeight
            // 
            this.numericUpDownGraphicSizeHeight.Location = new Point(6, 96);
            this.numericUpDownGraphicSizeHeight.Name = "numericUpDownGraphicSizeHeight";
            this.numericUpDownGraphicSizeHeight.Size = new Size(70, 20);
            this.numericUpDownGraphicSizeHeight.TabIndex = 8;
            this.numericUpDownGraphicSizeHeight.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownGraphicSizeHeight.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownGraphicSizeHeight.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownGraphicSizeHeight.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownGraphicSizeHeight.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownGraphicSizeHeight.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // checkBoxGraphicSizeLockAspectRatio
            // 
            this.checkBoxGraphicSizeLockAspectRatio.Location = new Point(100, 121);
            this.checkBoxGraphicSizeLockAspectRatio.Name = "checkBoxGraphicSizeLockAspectRatio";
            this.checkBoxGraphicSizeLockAspectRatio.Size = new Size(135, 24);
            this.checkBoxGraphicSizeLockAspectRatio.TabIndex = 12;
            this.checkBoxGraphicSizeLockAspectRatio.Text = "checkBoxGraphicSizeLockAspectRatio";
            this.checkBoxGraphicSizeLockAspectRatio.UseVisualStyleBackColor = true;
            this.checkBoxGraphicSizeLockAspectRatio.Click += new EventHandler(this.CheckBox_Click);
            // 
            // labelGraphicSizeHeight
            // 
            this.labelGraphicSizeHeight.Location = new Point(174, 71);
            this.labelGraphicSizeHeight.Name = "labelGraphicSizeHeight";
            this.labelGraphicSizeHeight.Size = new Size(90, 21);
            this.labelGraphicSizeHeight.TabIndex = 7;
            this.labelGraphicSizeHeight.Text = "labelGraphicSizeHeight";
            this.labelGraphicSizeHeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownGraphicSizeWidthPercent
            // 
            this.numericUpDownGraphicSizeWidthPercent.Location = new Point(6, 71);
            this.numericUpDownGraphicSizeWidthPercent.Name = "numericUpDownGraphicSizeWidthPercent";
            this.numericUpDownGraphicSizeWidthPercent.Size = new Size(70, 20);
            this.numericUpDownGraphicSizeWidthPercent.TabIndex = 5;
            this.numericUpDownGraphicSizeWidthPercent.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownGraphicSizeWidthPercent.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownGraphicSizeWidthPercent.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownGraphicSizeWidthPercent.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownGraphicSizeWidthPercent.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownGraphicSizeWidthPercent.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownGraphicSizeHeightPercent
            // 
            this.numericUpDownGraphicSizeHeightPercent.Location = new Point(174, 96);
            this.numericUpDownGraphicSizeHeightPercent.Name = "numericUpDownGraphicSizeHeightPercent";
            this.numericUpDownGraphicSizeHeightPercent.Size = new Size(70, 20);
            this.numericUpDownGraphicSizeHeightPercent.TabIndex = 10;
            this.numericUpDownGraphicSizeHeightPercent.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownGraphicSizeHeightPercent.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownGraphicSizeHeightPercent.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownGraphicSizeHeightPercent.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownGraphicSizeHeightPercent.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownGraphicSizeHeightPercent.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelGraphicSizeWidth
            // 
            this.labelGraphicSizeWidth.Location = new Point(6, 46);
            this.labelGraphicSizeWidth.Name = "labelGraphicSizeWidth";
            this.labelGraphicSizeWidth.Size = new Size(90, 21);
            this.labelGraphicSizeWidth.TabIndex = 2;
            this.labelGraphicSizeWidth.Text = "labelGraphicSizeWidth";
            this.labelGraphicSizeWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxDisplay
            // 
            this.groupBoxDisplay.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDisplay.Controls.Add(this.checkBoxReverse);
            this.groupBoxDisplay.Controls.Add(this.checkBoxPrintable);
            this.groupBoxDisplay.Controls.Add(this.buttonDisplay);
            this.groupBoxDisplay.Location = new Point(3, 3);
            this.groupBoxDisplay.Name = "groupBoxDisplay";
            this.groupBoxDisplay.Size = new Size(290, 79);
            this.groupBoxDisplay.TabIndex = 33;
            this.groupBoxDisplay.Text = "groupBoxDisplay";
            this.groupBoxDisplay.TabStop = false;
            // 
            // checkBoxReverse
            // 
            this.checkBoxReverse.Location = new Point(6, 18);
            this.checkBoxReverse.Name = "checkBoxReverse";
            this.checkBoxReverse.Size = new Size(135, 24);
            this.checkBoxReverse.TabIndex = 0;
            this.checkBoxReverse.Text = "checkBoxReverse";
            this.checkBoxReverse.UseVisualStyleBackColor = true;
            this.checkBoxReverse.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxPrintable
            // 
            this.checkBoxPrintable.Location = new Point(145, 18);
            this.checkBoxPrintable.Name = "checkBoxPrintable";
            this.checkBoxPrintable.Size = new Size(135, 24);
            this.checkBoxPrintable.TabIndex = 1;
            this.checkBoxPrintable.Text = "checkBoxPrintable";
            this.checkBoxPrintable.UseVisualStyleBackColor = true;
            this.checkBoxPrintable.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxDisplay2DBarcode
            // 
            this.groupBoxDisplay2DBarcode.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDisplay2DBarcode.Controls.Add(this.lblBarcodeType2);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.cmbBarcodeType2Demension);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.lblErrorLevel);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.cmbErrorLevel);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.lblCelSize);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.nupCelSize);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.checkBoxPrintable2DBarcode);
            this.groupBoxDisplay2DBarcode.Controls.Add(this.buttonDisplayDetailBarcode2);
            this.groupBoxDisplay2DBarcode.Location = new Point(3, 3);
            this.groupBoxDisplay2DBarcode.Name = "groupBoxDisplay2DBarcode";
            this.groupBoxDisplay2DBarcode.Size = new Size(290, 127);
            this.groupBoxDisplay2DBarcode.TabIndex = 21;
            this.groupBoxDisplay2DBarcode.Text = "groupBoxDisplay2DBarcode";
            this.groupBoxDisplay2DBarcode.TabStop = false;
            // 
            // checkBoxPrintable2DBarcode
            // 
            this.checkBoxPrintable2DBarcode.Location = new Point(6, 93);
            this.checkBoxPrintable2DBarcode.Name = "checkBoxPrintable2DBarcode";
            this.checkBoxPrintable2DBarcode.Size = new Size(135, 24);
            this.checkBoxPrintable2DBarcode.TabIndex = 6;
            this.checkBoxPrintable2DBarcode.Text = "checkBoxPrintable2DBarcode";
            this.checkBoxPrintable2DBarcode.UseVisualStyleBackColor = true;
            this.checkBoxPrintable2DBarcode.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cmbErrorLevel
            // 
            this.cmbErrorLevel.Location = new Point(100, 43);
            this.cmbErrorLevel.Name = "cmbErrorLevel";
            this.cmbErrorLevel.Size = new Size(130, 21);
            this.cmbErrorLevel.TabIndex = 3;
            this.cmbErrorLevel.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbErrorLevel.FormattingEnabled = true;
            this.cmbErrorLevel.SelectionChangeCommitted += new EventHandler(this.cmbErrorLevel_SelectionChangeCommitted);
            // 
            // lblErrorLevel
            // 
            this.lblErrorLevel.Location = new Point(6, 43);
            this.lblErrorLevel.Name = "lblErrorLevel";
            this.lblErrorLevel.Size = new Size(90, 21);
            this.lblErrorLevel.TabIndex = 2;
            this.lblErrorLevel.Text = "lblErrorLevel";
            this.lblErrorLevel.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nupCelSize
            // 
            this.nupCelSize.Location = new Point(100, 68);
            this.nupCelSize.Name = "nupCelSize";
            this.nupCelSize.Size = new Size(70, 20);
            this.nupCelSize.TabIndex = 5;
            this.nupCelSize.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nupCelSize.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.nupCelSize.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.nupCelSize.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.nupCelSize.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.nupCelSize.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // lblCelSize
            // 
            this.lblCelSize.Location = new Point(6, 68);
            this.lblCelSize.Name = "lblCelSize";
            this.lblCelSize.Size = new Size(90, 21);
            this.lblCelSize.TabIndex = 4;
            this.lblCelSize.Text = "lblCelSize";
            this.lblCelSize.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonDisplayDetailBarcode2
            // 
            this.buttonDisplayDetailBarcode2.Location = new Point(145, 93);
            this.buttonDisplayDetailBarcode2.Name = "buttonDisplayDetailBarcode2";
            this.buttonDisplayDetailBarcode2.Size = new Size(75, 23);
            this.buttonDisplayDetailBarcode2.TabIndex = 7;
            this.buttonDisplayDetailBarcode2.Text = "buttonDisplayDetailBarcode2";
            this.buttonDisplayDetailBarcode2.UseVisualStyleBackColor = true;
            this.buttonDisplayDetailBarcode2.Click += new EventHandler(this.btnBarcodeDetail2_Click);
            // 
            // lblBarcodeType2
            // 
            this.lblBarcodeType2.Location = new Point(6, 18);
            this.lblBarcodeType2.Name = "lblBarcodeType2";
            this.lblBarcodeType2.Size = new Size(90, 21);
            this.lblBarcodeType2.TabIndex = 0;
            this.lblBarcodeType2.Text = "lblBarcodeType2";
            this.lblBarcodeType2.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // cmbBarcodeType2Demension
            // 
            this.cmbBarcodeType2Demension.Location = new Point(100, 18);
            this.cmbBarcodeType2Demension.Name = "cmbBarcodeType2Demension";
            this.cmbBarcodeType2Demension.Size = new Size(130, 21);
            this.cmbBarcodeType2Demension.TabIndex = 1;
            this.cmbBarcodeType2Demension.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbBarcodeType2Demension.FormattingEnabled = true;
            this.cmbBarcodeType2Demension.SelectionChangeCommitted += new EventHandler(this.cmbBarcodeType_SelectionChangeCommitted);
            // 
            // panelItemSettings
            // 
            this.panelItemSettings.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelItemSettings.Controls.Add(this.checkBoxReadOnly);
            this.panelItemSettings.Controls.Add(this.buttonSettings);
            this.panelItemSettings.Location = new Point(3, 3);
            this.panelItemSettings.Name = "panelItemSettings";
            this.panelItemSettings.Size = new Size(290, 31);
            this.panelItemSettings.TabIndex = 2;
            // 
            // checkBoxReadOnly
            // 
            this.checkBoxReadOnly.Location = new Point(3, 3);
            this.checkBoxReadOnly.Name = "checkBoxReadOnly";
            this.checkBoxReadOnly.Size = new Size(135, 24);
            this.checkBoxReadOnly.TabIndex = 0;
            this.checkBoxReadOnly.Text = "checkBoxReadOnly";
            this.checkBoxReadOnly.UseVisualStyleBackColor = true;
            this.checkBoxReadOnly.Click += new EventHandler(this.CheckBox_Click);
            // 
            // buttonSettings
            // 
            this.buttonSettings.Location = new Point(142, 3);
            this.buttonSettings.Name = "buttonSettings";
            this.buttonSettings.Size = new Size(75, 23);
            this.buttonSettings.TabIndex = 1;
            this.buttonSettings.Text = "buttonSettings";
            this.buttonSettings.UseVisualStyleBackColor = true;
            this.buttonSettings.Click += new EventHandler(this.buttonSettings_Click);
            // 
            // panelLayoutEnd
            // 
            this.panelLayoutEnd.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelLayoutEnd.Location = new Point(3, 3);
            this.panelLayoutEnd.Name = "panelLayoutEnd";
            this.panelLayoutEnd.Size = new Size(290, 8);
            this.panelLayoutEnd.TabIndex = 43;
            // 
            // panelItemName
            // 
            this.panelItemName.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelItemName.Controls.Add(this.labelItemName);
            this.panelItemName.Controls.Add(this.textBoxItemName);
            this.panelItemName.Controls.Add(this.buttonHelp);
            this.panelItemName.Location = new Point(3, 3);
            this.panelItemName.Name = "panelItemName";
            this.panelItemName.Size = new Size(290, 55);
            this.panelItemName.TabIndex = 0;
            // 
            // buttonHelp
            // 
            this.buttonHelp.Location = new Point(3, 28);
            this.buttonHelp.Name = "buttonHelp";
            this.buttonHelp.Size = new Size(75, 23);
            this.buttonHelp.TabIndex = 2;
            this.buttonHelp.Text = "buttonHelp";
            this.buttonHelp.UseVisualStyleBackColor = true;
            this.buttonHelp.Click += new EventHandler(this.buttonHelp_Click);
            // 
            // labelItemName
            // 
            this.labelItemName.Location = new Point(3, 3);
            this.labelItemName.Name = "labelItemName";
            this.labelItemName.Size = new Size(90, 21);
            this.labelItemName.TabIndex = 0;
            this.labelItemName.Text = "labelItemName";
            this.labelItemName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxItemName
            // 
            this.textBoxItemName.Location = new Point(97, 3);
            this.textBoxItemName.Name = "textBoxItemName";
            this.textBoxItemName.Size = new Size(180, 20);
            this.textBoxItemName.TabIndex = 1;
            this.textBoxItemName.Enter += new EventHandler(this.TextBox_Enter);
            this.textBoxItemName.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.textBoxItemName.Validating += new CancelEventHandler(this.TextBox_Validating);
            this.textBoxItemName.KeyPress += new KeyPressEventHandler(this.textBoxItemName_KeyPress);
            this.textBoxItemName.TextChanged += new EventHandler(this.textBoxItemName_TextChanged);
            // 
            // groupBoxInputMethodDateTime
            // 
            this.groupBoxInputMethodDateTime.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxInputMethodDateTime.Controls.Add(this.checkBoxDataSetDateTime);
            this.groupBoxInputMethodDateTime.Controls.Add(this.radioButtonNotAddDateTime);
            this.groupBoxInputMethodDateTime.Controls.Add(this.radioButtonAddDateTime);
            this.groupBoxInputMethodDateTime.Controls.Add(this.comboBoxAdditionalType);
            this.groupBoxInputMethodDateTime.Controls.Add(this.numericUpDownAdditionalValue);
            this.groupBoxInputMethodDateTime.Controls.Add(this.checkBoxChangeAtPrintingDateTime);
            this.groupBoxInputMethodDateTime.Controls.Add(this.buttonInputDetailDateTime);
            this.groupBoxInputMethodDateTime.Location = new Point(3, 3);
            this.groupBoxInputMethodDateTime.Name = "groupBoxInputMethodDateTime";
            this.groupBoxInputMethodDateTime.Size = new Size(290, 135);
            this.groupBoxInputMethodDateTime.TabIndex = 35;
            this.groupBoxInputMethodDateTime.Text = "groupBoxInputMethodDateTime";
            this.groupBoxInputMethodDateTime.TabStop = false;
            // 
            // buttonInputDetailDateTime
            // 
            this.buttonInputDetailDateTime.Location = new Point(6, 102);
            this.buttonInputDetailDateTime.Name = "buttonInputDetailDateTime";
            this.buttonInputDetailDateTime.Size = new Size(75, 23);
            this.buttonInputDetailDateTime.TabIndex = 6;
            this.buttonInputDetailDateTime.Text = "buttonInputDetailDateTime";
            this.buttonInputDetailDateTime.UseVisualStyleBackColor = true;
            this.buttonInputDetailDateTime.Click += new EventHandler(this.buttonInputDetailDateTime_Click);
            // 
            // checkBoxDataSetDateTime
            // 
            this.checkBoxDataSetDateTime.Location = new Point(6, 18);
            this.checkBoxDataSetDateTime.Name = "checkBoxDataSetDateTime";
            this.checkBoxDataSetDateTime.Size = new Size(135, 24);
            this.checkBoxDataSetDateTime.TabIndex = 0;
            this.checkBoxDataSetDateTime.Text = "checkBoxDataSetDateTime";
            this.checkBoxDataSetDateTime.UseVisualStyleBackColor = true;
            this.checkBoxDataSetDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxChangeAtPrintingDateTime
            // 
            this.checkBoxChangeAtPrintingDateTime.Location = new Point(80, 74);
            this.checkBoxChangeAtPrintingDateTime.Name = "checkBoxChangeAtPrintingDateTime";
            this.checkBoxChangeAtPrintingDateTime.Size = new Size(135, 24);
            this.checkBoxChangeAtPrintingDateTime.TabIndex = 5;
            this.checkBoxChangeAtPrintingDateTime.Text = "checkBoxChangeAtPrintingDateTime";
            this.checkBoxChangeAtPrintingDateTime.UseVisualStyleBackColor = true;
            this.checkBoxChangeAtPrintingDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxAdditionalType
            // 
            this.comboBoxAdditionalType.Location = new Point(145, 46);
            this.comboBoxAdditionalType.Name = "comboBoxAdditionalType";
            this.comboBoxAdditionalType.Size = new Size(130, 21);
            this.comboBoxAdditionalType.TabIndex = 3;
            this.comboBoxAdditionalType.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAdditionalType.FormattingEnabled = true;
            this.comboBoxAdditionalType.SelectionChangeCommitted += new EventHandler(this.comboBoxAdditionalType_SelectionChangeCommitted);
            // 
            // numericUpDownAdditionalValue
            // 
            this.numericUpDownAdditionalValue.Location = new Point(6, 74);
            this.numericUpDownAdditionalValue.Name = "numericUpDownAdditionalValue";
            this.numericUpDownAdditionalValue.Size = new Size(70, 20);
            this.numericUpDownAdditionalValue.TabIndex = 4;
            this.numericUpDownAdditionalValue.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownAdditionalValue.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownAdditionalValue.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownAdditionalValue.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownAdditionalValue.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownAdditionalValue.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // radioButtonAddDateTime
            // 
            this.radioButtonAddDateTime.Location = new Point(6, 46);
            this.radioButtonAddDateTime.Name = "radioButtonAddDateTime";
            this.radioButtonAddDateTime.Size = new Size(135, 24);
            this.radioButtonAddDateTime.TabIndex = 2;
            this.radioButtonAddDateTime.Text = "radioButtonAddDateTime";
            this.radioButtonAddDateTime.UseVisualStyleBackColor = true;
            this.radioButtonAddDateTime.Click += new EventHandler(this.RadioButtonInputMethodDateAdd_Click);
            // 
            // radioButtonNotAddDateTime
            // 
            this.radioButtonNotAddDateTime.Location = new Point(145, 18);
            this.radioButtonNotAddDateTime.Name = "radioButtonNotAddDateTime";
            this.radioButtonNotAddDateTime.Size = new Size(135, 24);
            this.radioButtonNotAddDateTime.TabIndex = 1;
            this.radioButtonNotAddDateTime.Text = "radioButtonNotAddDateTime";
            this.radioButtonNotAddDateTime.UseVisualStyleBackColor = true;
            this.radioButtonNotAddDateTime.Click += new EventHandler(this.RadioButtonInputMethodDateAdd_Click);
            // 
            // groupBoxDisplayDateTime
            // 
            this.groupBoxDisplayDateTime.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontNameDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.comboBoxFontNameDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontHeightDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.comboBoxFontHeightDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontHeightUnitDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontWidthDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.comboBoxFontWidthDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontWidthUnitDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontPitchDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.numericUpDownFontPitchDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelFontPitchUnitDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelDateFormat);
            this.groupBoxDisplayDateTime.Controls.Add(this.comboBoxDateFormat);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelTimeFormat);
            this.groupBoxDisplayDateTime.Controls.Add(this.comboBoxTimeFormat);
            this.groupBoxDisplayDateTime.Controls.Add(this.buttonUserDefine);
            this.groupBoxDisplayDateTime.Controls.Add(this.labelDateTimeDelimiter);
            this.groupBoxDisplayDateTime.Controls.Add(this.textBoxDateTimeDelimiter);
            this.groupBoxDisplayDateTime.Controls.Add(this.checkBoxAlignLeftDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.checkBoxAlignCenterDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.checkBoxAlignRightDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.checkBoxAlignEvenDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.checkBoxReverseDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.checkBoxPrintableDateTime);
            this.groupBoxDisplayDateTime.Controls.Add(this.buttonDisplayDetailDateTime);
            this.groupBoxDisplayDateTime.Location = new Point(3, 3);
            this.groupBoxDisplayDateTime.Name = "groupBoxDisplayDateTime";
            this.groupBoxDisplayDateTime.Size = new Size(290, 361);
            this.groupBoxDisplayDateTime.TabIndex = 37;
            this.groupBoxDisplayDateTime.Text = "groupBoxDisplayDateTime";
            this.groupBoxDisplayDateTime.TabStop = false;
            // 
            // buttonDisplayDetailDateTime
            // 
            this.buttonDisplayDetailDateTime.Location = new Point(6, 328);
            this.buttonDisplayDetailDateTime.Name = "buttonDisplayDetailDateTime";
            this.buttonDisplayDetailDateTime.Size = new Size(75, 23);
            this.buttonDisplayDetailDateTime.TabIndex = 24;
            this.buttonDisplayDetailDateTime.Text = "buttonDisplayDetailDateTime";
            this.buttonDisplayDetailDateTime.UseVisualStyleBackColor = true;
            this.buttonDisplayDetailDateTime.Click += new EventHandler(this.buttonDisplayDetail_Click);
            // 
            // checkBoxAlignEvenDateTime
            // 
            this.checkBoxAlignEvenDateTime.Location = new Point(145, 272);
            this.checkBoxAlignEvenDateTime.Name = "checkBoxAlignEvenDateTime";
            this.checkBoxAlignEvenDateTime.Size = new Size(135, 24);
            this.checkBoxAlignEvenDateTime.TabIndex = 21;
            this.checkBoxAlignEvenDateTime.Text = "checkBoxAlignEvenDateTime";
            this.checkBoxAlignEvenDateTime.UseVisualStyleBackColor = true;
            this.checkBoxAlignEvenDateTime.Appearance = Appearance.Button;
            this.checkBoxAlignEvenDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // textBoxDateTimeDelimiter
            // 
            this.textBoxDateTimeDelimiter.Location = new Point(6, 220);
            this.textBoxDateTimeDelimiter.Name = "textBoxDateTimeDelimiter";
            this.textBoxDateTimeDelimiter.Size = new Size(180, 20);
            this.textBoxDateTimeDelimiter.TabIndex = 17;
            this.textBoxDateTimeDelimiter.Enter += new EventHandler(this.TextBox_Enter);
            this.textBoxDateTimeDelimiter.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.textBoxDateTimeDelimiter.Validating += new CancelEventHandler(this.TextBox_Validating);
            // 
            // labelDateTimeDelimiter
            // 
            this.labelDateTimeDelimiter.Location = new Point(85, 193);
            this.labelDateTimeDelimiter.Name = "labelDateTimeDelimiter";
            this.labelDateTimeDelimiter.Size = new Size(90, 21);
            this.labelDateTimeDelimiter.TabIndex = 16;
            this.labelDateTimeDelimiter.Text = "labelDateTimeDelimiter";
            this.labelDateTimeDelimiter.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTimeFormat
            // 
            this.labelTimeFormat.Location = new Point(6, 168);
            this.labelTimeFormat.Name = "labelTimeFormat";
            this.labelTimeFormat.Size = new Size(90, 21);
            this.labelTimeFormat.TabIndex = 13;
            this.labelTimeFormat.Text = "labelTimeFormat";
            this.labelTimeFormat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxTimeFormat
            // 
            this.comboBoxTimeFormat.Location = new Point(100, 168);
            this.comboBoxTimeFormat.Name = "comboBoxTimeFormat";
            this.comboBoxTimeFormat.Size = new Size(130, 21);
            this.comboBoxTimeFormat.TabIndex = 14;
            this.comboBoxTimeFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTimeFormat.FormattingEnabled = true;
            this.comboBoxTimeFormat.SelectionChangeCommitted += new EventHandler(this.comboBoxTimeFormat_SelectionChangeCommitted);
            // 
            // labelFontWidthUnitDateTime
            // 
            this.labelFontWidthUnitDateTime.Location = new Point(140, 93);
            this.labelFontWidthUnitDateTime.Name = "labelFontWidthUnitDateTime";
            this.labelFontWidthUnitDateTime.Size = new Size(90, 21);
            this.labelFontWidthUnitDateTime.TabIndex = 7;
            this.labelFontWidthUnitDateTime.Text = "labelFontWidthUnitDateTime";
            this.labelFontWidthUnitDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkBoxPrintableDateTime
            // 
            this.checkBoxPrintableDateTime.Location = new Point(145, 300);
            this.checkBoxPrintableDateTime.Name = "checkBoxPrintableDateTime";
            this.checkBoxPrintableDateTime.Size = new Size(135, 24);
            this.checkBoxPrintableDateTime.TabIndex = 23;
            this.checkBoxPrintableDateTime.Text = "checkBoxPrintableDateTime";
            this.checkBoxPrintableDateTime.UseVisualStyleBackColor = true;
            this.checkBoxPrintableDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxReverseDateTime
            // 
            this.checkBoxReverseDateTime.Location = new Point(6, 300);
            this.checkBoxReverseDateTime.Name = "checkBoxReverseDateTime";
            this.checkBoxReverseDateTime.Size = new Size(135, 24);
            this.checkBoxReverseDateTime.TabIndex = 22;
            this.checkBoxReverseDateTime.Text = "checkBoxReverseDateTime";
            this.checkBoxReverseDateTime.UseVisualStyleBackColor = true;
            this.checkBoxReverseDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignLeftDateTime
            // 
            this.checkBoxAlignLeftDateTime.Location = new Point(6, 244);
            this.checkBoxAlignLeftDateTime.Name = "checkBoxAlignLeftDateTime";
            this.checkBoxAlignLeftDateTime.Size = new Size(135, 24);
            this.checkBoxAlignLeftDateTime.TabIndex = 18;
            this.checkBoxAlignLeftDateTime.Text = "checkBoxAlignLeftDateTime";
            this.checkBoxAlignLeftDateTime.UseVisualStyleBackColor = true;
            this.checkBoxAlignLeftDateTime.Appearance = Appearance.Button;
            this.checkBoxAlignLeftDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignCenterDateTime
            // 
            this.checkBoxAlignCenterDateTime.Location = new Point(145, 244);
            this.checkBoxAlignCenterDateTime.Name = "checkBoxAlignCenterDateTime";
            this.checkBoxAlignCenterDateTime.Size = new Size(135, 24);
            this.checkBoxAlignCenterDateTime.TabIndex = 19;
            this.checkBoxAlignCenterDateTime.Text = "checkBoxAlignCenterDateTime";
            this.checkBoxAlignCenterDateTime.UseVisualStyleBackColor = true;
            this.checkBoxAlignCenterDateTime.Appearance = Appearance.Button;
            this.checkBoxAlignCenterDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxAlignRightDateTime
            // 
            this.checkBoxAlignRightDateTime.Location = new Point(6, 272);
            this.checkBoxAlignRightDateTime.Name = "checkBoxAlignRightDateTime";
            this.checkBoxAlignRightDateTime.Size = new Size(135, 24);
            this.checkBoxAlignRightDateTime.TabIndex = 20;
            this.checkBoxAlignRightDateTime.Text = "checkBoxAlignRightDateTime";
            this.checkBoxAlignRightDateTime.UseVisualStyleBackColor = true;
            this.checkBoxAlignRightDateTime.Appearance = Appearance.Button;
            this.checkBoxAlignRightDateTime.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxDateFormat
            // 
            this.comboBoxDateFormat.Location = new Point(100, 143);
            this.comboBoxDateFormat.Name = "comboBoxDateFormat";
            this.comboBoxDateFormat.Size = new Size(130, 21);
            this.comboBoxDateFormat.TabIndex = 12;
            this.comboBoxDateFormat.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDateFormat.FormattingEnabled = true;
            this.comboBoxDateFormat.SelectionChangeCommitted += new EventHandler(this.comboBoxDateFormat_SelectionChangeCommitted);
            // 
            // buttonUserDefine
            // 
            this.buttonUserDefine.Location = new Point(6, 193);
            this.buttonUserDefine.Name = "buttonUserDefine";
            this.buttonUserDefine.Size = new Size(75, 23);
            this.buttonUserDefine.TabIndex = 15;
            this.buttonUserDefine.Text = "buttonUserDefine";
            this.buttonUserDefine.UseVisualStyleBackColor = true;
            this.buttonUserDefine.Click += new EventHandler(this.buttonUserDefine_Click);
            // 
            // labelFontPitchDateTime
            // 
            this.labelFontPitchDateTime.Location = new Point(6, 118);
            this.labelFontPitchDateTime.Name = "labelFontPitchDateTime";
            this.labelFontPitchDateTime.Size = new Size(90, 21);
            this.labelFontPitchDateTime.TabIndex = 8;
            this.labelFontPitchDateTime.Text = "labelFontPitchDateTime";
            this.labelFontPitchDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelDateFormat
            // 
            this.labelDateFormat.Location = new Point(6, 143);
            this.labelDateFormat.Name = "labelDateFormat";
            this.labelDateFormat.Size = new Size(90, 21);
            this.labelDateFormat.TabIndex = 11;
            this.labelDateFormat.Text = "labelDateFormat";
            this.labelDateFormat.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownFontPitchDateTime
            // 
            this.numericUpDownFontPitchDateTime.Location = new Point(100, 118);
            this.numericUpDownFontPitchDateTime.Name = "numericUpDownFontPitchDateTime";
            this.numericUpDownFontPitchDateTime.Size = new Size(70, 20);
            this.numericUpDownFontPitchDateTime.TabIndex = 9;
            this.numericUpDownFontPitchDateTime.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownFontPitchDateTime.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownFontPitchDateTime.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownFontPitchDateTime.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownFontPitchDateTime.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownFontPitchDateTime.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // comboBoxFontNameDateTime
            // 
            this.comboBoxFontNameDateTime.Location = new Point(100, 18);
            this.comboBoxFontNameDateTime.Name = "comboBoxFontNameDateTime";
            this.comboBoxFontNameDateTime.Size = new Size(130, 21);
            this.comboBoxFontNameDateTime.TabIndex = 1;
            this.comboBoxFontNameDateTime.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxFontNameDateTime.FormattingEnabled = true;
            this.comboBoxFontNameDateTime.SelectionChangeCommitted += new EventHandler(this.cmbFontName_SelectionChangeCommitted);
            // 
            // labelFontPitchUnitDateTime
            // 
            this.labelFontPitchUnitDateTime.Location = new Point(174, 118);
            this.labelFontPitchUnitDateTime.Name = "labelFontPitchUnitDateTime";
            this.labelFontPitchUnitDateTime.Size = new Size(90, 21);
            this.labelFontPitchUnitDateTime.TabIndex = 10;
            this.labelFontPitchUnitDateTime.Text = "labelFontPitchUnitDateTime";
            this.labelFontPitchUnitDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxFontWidthDateTime
            // 
            this.comboBoxFontWidthDateTime.Location = new Point(6, 93);
            this.comboBoxFontWidthDateTime.Name = "comboBoxFontWidthDateTime";
            this.comboBoxFontWidthDateTime.Size = new Size(130, 21);
            this.comboBoxFontWidthDateTime.TabIndex = 6;
            this.comboBoxFontWidthDateTime.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBoxFontWidthDateTime.FormattingEnabled = true;
            this.comboBoxFontWidthDateTime.SelectionChangeCommitted += new EventHandler(this.cmbFontWidth_SelectionChangeCommitted);
            this.comboBoxFontWidthDateTime.Validating += new CancelEventHandler(this.cmbFontWidth_Validating);
            this.comboBoxFontWidthDateTime.KeyDown += new KeyEventHandler(this.ComboBox_KeyDown);
            // 
            // labelFontNameDateTime
            // 
            this.labelFontNameDateTime.Location = new Point(6, 18);
            this.labelFontNameDateTime.Name = "labelFontNameDateTime";
            this.labelFontNameDateTime.Size = new Size(90, 21);
            this.labelFontNameDateTime.TabIndex = 0;
            this.labelFontNameDateTime.Text = "labelFontNameDateTime";
            this.labelFontNameDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFontWidthDateTime
            // 
            this.labelFontWidthDateTime.Location = new Point(100, 68);
            this.labelFontWidthDateTime.Name = "labelFontWidthDateTime";
            this.labelFontWidthDateTime.Size = new Size(90, 21);
            this.labelFontWidthDateTime.TabIndex = 5;
            this.labelFontWidthDateTime.Text = "labelFontWidthDateTime";
            this.labelFontWidthDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelFontHeightUnitDateTime
            // 
            this.labelFontHeightUnitDateTime.Location = new Point(6, 68);
            this.labelFontHeightUnitDateTime.Name = "labelFontHeightUnitDateTime";
            this.labelFontHeightUnitDateTime.Size = new Size(90, 21);
            this.labelFontHeightUnitDateTime.TabIndex = 4;
            this.labelFontHeightUnitDateTime.Text = "labelFontHeightUnitDateTime";
            this.labelFontHeightUnitDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxFontHeightDateTime
            // 
            this.comboBoxFontHeightDateTime.Location = new Point(100, 43);
            this.comboBoxFontHeightDateTime.Name = "comboBoxFontHeightDateTime";
            this.comboBoxFontHeightDateTime.Size = new Size(130, 21);
            this.comboBoxFontHeightDateTime.TabIndex = 3;
            this.comboBoxFontHeightDateTime.DropDownStyle = ComboBoxStyle.DropDown;
            this.comboBoxFontHeightDateTime.FormattingEnabled = true;
            this.comboBoxFontHeightDateTime.SelectionChangeCommitted += new EventHandler(this.cmbFontHeight_SelectionChangeCommitted);
            this.comboBoxFontHeightDateTime.Validating += new CancelEventHandler(this.cmbFontHeight_Validating);
            this.comboBoxFontHeightDateTime.KeyDown += new KeyEventHandler(this.ComboBox_KeyDown);
            // 
            // labelFontHeightDateTime
            // 
            this.labelFontHeightDateTime.Location = new Point(6, 43);
            this.labelFontHeightDateTime.Name = "labelFontHeightDateTime";
            this.labelFontHeightDateTime.Size = new Size(90, 21);
            this.labelFontHeightDateTime.TabIndex = 2;
            this.labelFontHeightDateTime.Text = "labelFontHeightDateTime";
            this.labelFontHeightDateTime.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxDateTimeSettings
            // 
            this.groupBoxDateTimeSettings.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDateTimeSettings.Controls.Add(this.checkBoxAllowToRefer);
            this.groupBoxDateTimeSettings.Controls.Add(this.checkBoxShowAtPrinting);
            this.groupBoxDateTimeSettings.Controls.Add(this.checkBoxRealTimePrinting);
            this.groupBoxDateTimeSettings.Location = new Point(3, 3);
            this.groupBoxDateTimeSettings.Name = "groupBoxDateTimeSettings";
            this.groupBoxDateTimeSettings.Size = new Size(290, 80);
            this.groupBoxDateTimeSettings.TabIndex = 38;
            this.groupBoxDateTimeSettings.Text = "groupBoxDateTimeSettings";
            this.groupBoxDateTimeSettings.TabStop = false;
            // 
            // checkBoxAllowToRefer
            // 
            this.checkBoxAllowToRefer.Location = new Point(6, 18);
            this.checkBoxAllowToRefer.Name = "checkBoxAllowToRefer";
            this.checkBoxAllowToRefer.Size = new Size(135, 24);
            this.checkBoxAllowToRefer.TabIndex = 0;
            this.checkBoxAllowToRefer.Text = "checkBoxAllowToRefer";
            this.checkBoxAllowToRefer.UseVisualStyleBackColor = true;
            this.checkBoxAllowToRefer.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxShowAtPrinting
            // 
            this.checkBoxShowAtPrinting.Location = new Point(145, 18);
            this.checkBoxShowAtPrinting.Name = "checkBoxShowAtPrinting";
            this.checkBoxShowAtPrinting.Size = new Size(135, 24);
            this.checkBoxShowAtPrinting.TabIndex = 1;
            this.checkBoxShowAtPrinting.Text = "checkBoxShowAtPrinting";
            this.checkBoxShowAtPrinting.UseVisualStyleBackColor = true;
            this.checkBoxShowAtPrinting.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxRealTimePrinting
            // 
            this.checkBoxRealTimePrinting.Location = new Point(6, 46);
            this.checkBoxRealTimePrinting.Name = "checkBoxRealTimePrinting";
            this.checkBoxRealTimePrinting.Size = new Size(135, 24);
            this.checkBoxRealTimePrinting.TabIndex = 2;
            this.checkBoxRealTimePrinting.Text = "checkBoxRealTimePrinting";
            this.checkBoxRealTimePrinting.UseVisualStyleBackColor = true;
            this.checkBoxRealTimePrinting.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxSearch
            // 
            this.groupBoxSearch.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxSearch.Controls.Add(this.labelSearchName);
            this.groupBoxSearch.Controls.Add(this.textBoxSearchName);
            this.groupBoxSearch.Controls.Add(this.labelSearchBarcode);
            this.groupBoxSearch.Controls.Add(this.comboBoxSearchBarcode);
            this.groupBoxSearch.Controls.Add(this.labelSearchBarcodeValue);
            this.groupBoxSearch.Controls.Add(this.labelSearchBarcodeSettingDescription);
            this.groupBoxSearch.Location = new Point(3, 3);
            this.groupBoxSearch.Name = "groupBoxSearch";
            this.groupBoxSearch.Size = new Size(290, 99);
            this.groupBoxSearch.TabIndex = 3;
            this.groupBoxSearch.Text = "groupBoxSearch";
            this.groupBoxSearch.TabStop = false;
            // 
            // labelSearchBarcodeSettingDescription
            // 
            this.labelSearchBarcodeSettingDescription.Location = new Point(100, 68);
            this.labelSearchBarcodeSettingDescription.Name = "labelSearchBarcodeSettingDescription";
            this.labelSearchBarcodeSettingDescription.Size = new Size(90, 21);
            this.labelSearchBarcodeSettingDescription.TabIndex = 5;
            this.labelSearchBarcodeSettingDescription.Text = "labelSearchBarcodeSettingDescription";
            this.labelSearchBarcodeSettingDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelSearchBarcodeValue
            // 
            this.labelSearchBarcodeValue.Location = new Point(6, 68);
            this.labelSearchBarcodeValue.Name = "labelSearchBarcodeValue";
            this.labelSearchBarcodeValue.Size = new Size(90, 21);
            this.labelSearchBarcodeValue.TabIndex = 4;
            this.labelSearchBarcodeValue.Text = "labelSearchBarcodeValue";
            this.labelSearchBarcodeValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // textBoxSearchName
            // 
            this.textBoxSearchName.Location = new Point(100, 18);
            this.textBoxSearchName.Name = "textBoxSearchName";
            this.textBoxSearchName.Size = new Size(180, 20);
            this.textBoxSearchName.TabIndex = 1;
            this.textBoxSearchName.Enter += new EventHandler(this.TextBox_Enter);
            this.textBoxSearchName.KeyDown += new KeyEventHandler(this.TextBox_KeyDown);
            this.textBoxSearchName.Validating += new CancelEventHandler(this.TextBox_Validating);
            // 
            // labelSearchBarcode
            // 
            this.labelSearchBarcode.Location = new Point(6, 43);
            this.labelSearchBarcode.Name = "labelSearchBarcode";
            this.labelSearchBarcode.Size = new Size(90, 21);
            this.labelSearchBarcode.TabIndex = 2;
            this.labelSearchBarcode.Text = "labelSearchBarcode";
            this.labelSearchBarcode.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxSearchBarcode
            // 
            this.comboBoxSearchBarcode.Location = new Point(100, 43);
            this.comboBoxSearchBarcode.Name = "comboBoxSearchBarcode";
            this.comboBoxSearchBarcode.Size = new Size(130, 21);
            this.comboBoxSearchBarcode.TabIndex = 3;
            this.comboBoxSearchBarcode.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxSearchBarcode.FormattingEnabled = true;
            this.comboBoxSearchBarcode.SelectionChangeCommitted += new EventHandler(this.comboBoxSearchBarcode_SelectionChangeCommitted);
            // 
            // labelSearchName
            // 
            this.labelSearchName.Location = new Point(6, 18);
            this.labelSearchName.Name = "labelSearchName";
            this.labelSearchName.Size = new Size(90, 21);
            this.labelSearchName.TabIndex = 0;
            this.labelSearchName.Text = "labelSearchName";
            this.labelSearchName.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxFunctionTable
            // 
            this.groupBoxFunctionTable.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxFunctionTable.Controls.Add(this.checkBoxTableConversion);
            this.groupBoxFunctionTable.Controls.Add(this.comboBoxTable);
            this.groupBoxFunctionTable.Location = new Point(3, 3);
            this.groupBoxFunctionTable.Name = "groupBoxFunctionTable";
            this.groupBoxFunctionTable.Size = new Size(290, 52);
            this.groupBoxFunctionTable.TabIndex = 9;
            this.groupBoxFunctionTable.Text = "groupBoxFunctionTable";
            this.groupBoxFunctionTable.TabStop = false;
            // 
            // comboBoxTable
            // 
            this.comboBoxTable.Location = new Point(145, 18);
            this.comboBoxTable.Name = "comboBoxTable";
            this.comboBoxTable.Size = new Size(130, 21);
            this.comboBoxTable.TabIndex = 1;
            this.comboBoxTable.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxTable.FormattingEnabled = true;
            this.comboBoxTable.SelectionChangeCommitted += new EventHandler(this.comboBoxTable_SelectionChangeCommitted);
            // 
            // checkBoxTableConversion
            // 
            this.checkBoxTableConversion.Location = new Point(6, 18);
            this.checkBoxTableConversion.Name = "checkBoxTableConversion";
            this.checkBoxTableConversion.Size = new Size(135, 24);
            this.checkBoxTableConversion.TabIndex = 0;
            this.checkBoxTableConversion.Text = "checkBoxTableConversion";
            this.checkBoxTableConversion.UseVisualStyleBackColor = true;
            this.checkBoxTableConversion.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxFunctionSequence
            // 
            this.groupBoxFunctionSequence.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxFunctionSequence.Controls.Add(this.radioButtonSequenceAddition);
            this.groupBoxFunctionSequence.Controls.Add(this.radioButtonSequenceSubtraction);
            this.groupBoxFunctionSequence.Location = new Point(3, 3);
            this.groupBoxFunctionSequence.Name = "groupBoxFunctionSequence";
            this.groupBoxFunctionSequence.Size = new Size(290, 52);
            this.groupBoxFunctionSequence.TabIndex = 14;
            this.groupBoxFunctionSequence.Text = "groupBoxFunctionSequence";
            this.groupBoxFunctionSequence.TabStop = false;
            // 
            // radioButtonSequenceSubtraction
            // 
            this.radioButtonSequenceSubtraction.Location = new Point(145, 18);
            this.radioButtonSequenceSubtraction.Name = "radioButtonSequenceSubtraction";
            this.radioButtonSequenceSubtraction.Size = new Size(135, 24);
            this.radioButtonSequenceSubtraction.TabIndex = 1;
            this.radioButtonSequenceSubtraction.Text = "radioButtonSequenceSubtraction";
            this.radioButtonSequenceSubtraction.UseVisualStyleBackColor = true;
            this.radioButtonSequenceSubtraction.Click += new EventHandler(this.RadioButtonSequenceDirection_Click);
            // 
            // radioButtonSequenceAddition
            // 
            this.radioButtonSequenceAddition.Location = new Point(6, 18);
            this.radioButtonSequenceAddition.Name = "radioButtonSequenceAddition";
            this.radioButtonSequenceAddition.Size = new Size(135, 24);
            this.radioButtonSequenceAddition.TabIndex = 0;
            this.radioButtonSequenceAddition.Text = "radioButtonSequenceAddition";
            this.radioButtonSequenceAddition.UseVisualStyleBackColor = true;
            this.radioButtonSequenceAddition.Click += new EventHandler(this.RadioButtonSequenceDirection_Click);
            // 
            // panelLength
            // 
            this.panelLength.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelLength.Controls.Add(this.lblLength);
            this.panelLength.Controls.Add(this.nupInputLength);
            this.panelLength.Controls.Add(this.lblBytes);
            this.panelLength.Location = new Point(3, 3);
            this.panelLength.Name = "panelLength";
            this.panelLength.Size = new Size(290, 28);
            this.panelLength.TabIndex = 10;
            // 
            // lblLength
            // 
            this.lblLength.Location = new Point(3, 3);
            this.lblLength.Name = "lblLength";
            this.lblLength.Size = new Size(90, 21);
            this.lblLength.TabIndex = 0;
            this.lblLength.Text = "lblLength";
            this.lblLength.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // lblBytes
            // 
            this.lblBytes.Location = new Point(171, 3);
            this.lblBytes.Name = "lblBytes";
            this.lblBytes.Size = new Size(90, 21);
            this.lblBytes.TabIndex = 2;
            this.lblBytes.Text = "lblBytes";
            this.lblBytes.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // nupInputLength
            // 
            this.nupInputLength.Location = new Point(97, 3);
            this.nupInputLength.Name = "nupInputLength";
            this.nupInputLength.Size = new Size(70, 20);
            this.nupInputLength.TabIndex = 1;
            this.nupInputLength.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.nupInputLength.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.nupInputLength.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.nupInputLength.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.nupInputLength.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.nupInputLength.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableCellMergingDescription
            // 
            this.labelTableCellMergingDescription.Location = new Point(3, 3);
            this.labelTableCellMergingDescription.Name = "labelTableCellMergingDescription";
            this.labelTableCellMergingDescription.Size = new Size(290, 30);
            this.labelTableCellMergingDescription.TabIndex = 32;
            this.labelTableCellMergingDescription.Text = "labelTableCellMergingDescription";
            this.labelTableCellMergingDescription.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // groupBoxTableSize
            // 
            this.groupBoxTableSize.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxTableSize.Controls.Add(this.labelTableSizeWidth);
            this.groupBoxTableSize.Controls.Add(this.numericUpDownTableSizeWidth);
            this.groupBoxTableSize.Controls.Add(this.labelTableSizeWidthUnit);
            this.groupBoxTableSize.Controls.Add(this.labelTableSizeHeight);
            this.groupBoxTableSize.Controls.Add(this.numericUpDownTableSizeHeight);
            this.groupBoxTableSize.Controls.Add(this.labelTableSizeHeightUnit);
            this.groupBoxTableSize.Location = new Point(3, 3);
            this.groupBoxTableSize.Name = "groupBoxTableSize";
            this.groupBoxTableSize.Size = new Size(290, 74);
            this.groupBoxTableSize.TabIndex = 26;
            this.groupBoxTableSize.Text = "groupBoxTableSize";
            this.groupBoxTableSize.TabStop = false;
            // 
            // labelTableSizeWidthUnit
            // 
            this.labelTableSizeWidthUnit.Location = new Point(174, 18);
            this.labelTableSizeWidthUnit.Name = "labelTableSizeWidthUnit";
            this.labelTableSizeWidthUnit.Size = new Size(90, 21);
            this.labelTableSizeWidthUnit.TabIndex = 2;
            this.labelTableSizeWidthUnit.Text = "labelTableSizeWidthUnit";
            this.labelTableSizeWidthUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelTableSizeHeightUnit
            // 
            this.labelTableSizeHeightUnit.Location = new Point(174, 43);
            this.labelTableSizeHeightUnit.Name = "labelTableSizeHeightUnit";
            this.labelTableSizeHeightUnit.Size = new Size(90, 21);
            this.labelTableSizeHeightUnit.TabIndex = 5;
            this.labelTableSizeHeightUnit.Text = "labelTableSizeHeightUnit";
            this.labelTableSizeHeightUnit.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableSizeWidth
            // 
            this.numericUpDownTableSizeWidth.Location = new Point(100, 18);
            this.numericUpDownTableSizeWidth.Name = "numericUpDownTableSizeWidth";
            this.numericUpDownTableSizeWidth.Size = new Size(70, 20);
            this.numericUpDownTableSizeWidth.TabIndex = 1;
            this.numericUpDownTableSizeWidth.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableSizeWidth.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableSizeWidth.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableSizeWidth.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableSizeWidth.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableSizeWidth.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableSizeWidth
            // 
            this.labelTableSizeWidth.Location = new Point(6, 18);
            this.labelTableSizeWidth.Name = "labelTableSizeWidth";
            this.labelTableSizeWidth.Size = new Size(90, 21);
            this.labelTableSizeWidth.TabIndex = 0;
            this.labelTableSizeWidth.Text = "labelTableSizeWidth";
            this.labelTableSizeWidth.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownTableSizeHeight
            // 
            this.numericUpDownTableSizeHeight.Location = new Point(100, 43);
            this.numericUpDownTableSizeHeight.Name = "numericUpDownTableSizeHeight";
            this.numericUpDownTableSizeHeight.Size = new Size(70, 20);
            this.numericUpDownTableSizeHeight.TabIndex = 4;
            this.numericUpDownTableSizeHeight.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownTableSizeHeight.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownTableSizeHeight.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownTableSizeHeight.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownTableSizeHeight.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownTableSizeHeight.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // labelTableSizeHeight
            // 
            this.labelTableSizeHeight.Location = new Point(6, 43);
            this.labelTableSizeHeight.Name = "labelTableSizeHeight";
            this.labelTableSizeHeight.Size = new Size(90, 21);
            this.labelTableSizeHeight.TabIndex = 3;
            this.labelTableSizeHeight.Text = "labelTableSizeHeight";
            this.labelTableSizeHeight.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelLayoutDefaultSettings
            // 
            this.panelLayoutDefaultSettings.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelLayoutDefaultSettings.Controls.Add(this.buttonLayoutDefaultSettings);
            this.panelLayoutDefaultSettings.Location = new Point(3, 3);
            this.panelLayoutDefaultSettings.Name = "panelLayoutDefaultSettings";
            this.panelLayoutDefaultSettings.Size = new Size(290, 30);
            this.panelLayoutDefaultSettings.TabIndex = 42;
            // 
            // buttonLayoutDefaultSettings
            // 
            this.buttonLayoutDefaultSettings.Location = new Point(3, 3);
            this.buttonLayoutDefaultSettings.Name = "buttonLayoutDefaultSettings";
            this.buttonLayoutDefaultSettings.Size = new Size(75, 23);
            this.buttonLayoutDefaultSettings.TabIndex = 0;
            this.buttonLayoutDefaultSettings.Text = "buttonLayoutDefaultSettings";
            this.buttonLayoutDefaultSettings.UseVisualStyleBackColor = true;
            this.buttonLayoutDefaultSettings.Click += new EventHandler(this.buttonLayoutDefaultSettings_Click);
            // 
            // panelPrintHistorySettings
            // 
            this.panelPrintHistorySettings.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelPrintHistorySettings.Controls.Add(this.buttonPrintHistorySettings);
            this.panelPrintHistorySettings.Location = new Point(3, 3);
            this.panelPrintHistorySettings.Name = "panelPrintHistorySettings";
            this.panelPrintHistorySettings.Size = new Size(290, 30);
            this.panelPrintHistorySettings.TabIndex = 41;
            // 
            // buttonPrintHistorySettings
            // 
            this.buttonPrintHistorySettings.Location = new Point(3, 3);
            this.buttonPrintHistorySettings.Name = "buttonPrintHistorySettings";
            this.buttonPrintHistorySettings.Size = new Size(75, 23);
            this.buttonPrintHistorySettings.TabIndex = 0;
            this.buttonPrintHistorySettings.Text = "buttonPrintHistorySettings";
            this.buttonPrintHistorySettings.UseVisualStyleBackColor = true;
            this.buttonPrintHistorySettings.Click += new EventHandler(this.buttonPrintHistorySettings_Click);
            // 
            // groupBoxDataPresetLayout
            // 
            this.groupBoxDataPresetLayout.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDataPresetLayout.Controls.Add(this.comboBoxPresetTableDefinition);
            this.groupBoxDataPresetLayout.Controls.Add(this.richTextBoxDataPresetLayout);
            this.groupBoxDataPresetLayout.Controls.Add(this.checkBoxDataSetPresetLayout);
            this.groupBoxDataPresetLayout.Controls.Add(this.buttonDataDetailPresetLayout);
            this.groupBoxDataPresetLayout.Location = new Point(3, 3);
            this.groupBoxDataPresetLayout.Name = "groupBoxDataPresetLayout";
            this.groupBoxDataPresetLayout.Size = new Size(290, 129);
            this.groupBoxDataPresetLayout.TabIndex = 16;
            this.groupBoxDataPresetLayout.Text = "groupBoxDataPresetLayout";
            this.groupBoxDataPresetLayout.TabStop = false;
            // 
            // comboBoxPresetTableDefinition
            // 
            this.comboBoxPresetTableDefinition.Location = new Point(6, 18);
            this.comboBoxPresetTableDefinition.Name = "comboBoxPresetTableDefinition";
            this.comboBoxPresetTableDefinition.Size = new Size(130, 21);
            this.comboBoxPresetTableDefinition.TabIndex = 0;
            this.comboBoxPresetTableDefinition.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPresetTableDefinition.FormattingEnabled = true;
            this.comboBoxPresetTableDefinition.SelectionChangeCommitted += new EventHandler(this.comboBoxPresetTableDefinition_SelectionChangeCommitted);
            // 
            // buttonDataDetailPresetLayout
            // 
            this.buttonDataDetailPresetLayout.Location = new Point(145, 95);
            this.buttonDataDetailPresetLayout.Name = "buttonDataDetailPresetLayout";
            this.buttonDataDetailPresetLayout.Size = new Size(75, 23);
            this.buttonDataDetailPresetLayout.TabIndex = 3;
            this.buttonDataDetailPresetLayout.Text = "buttonDataDetailPresetLayout";
            this.buttonDataDetailPresetLayout.UseVisualStyleBackColor = true;
            this.buttonDataDetailPresetLayout.Click += new EventHandler(this.buttonDataDetail_Click);
            // 
            // richTextBoxDataPresetLayout
            // 
            this.richTextBoxDataPresetLayout.Location = new Point(6, 43);
            this.richTextBoxDataPresetLayout.Name = "richTextBoxDataPresetLayout";
            this.richTextBoxDataPresetLayout.Size = new Size(278, 48);
            this.richTextBoxDataPresetLayout.TabIndex = 1;
            this.richTextBoxDataPresetLayout.Multiline = true;
            this.richTextBoxDataPresetLayout.Enter += new EventHandler(this.richTextBoxData_Enter);
            this.richTextBoxDataPresetLayout.KeyDown += new KeyEventHandler(this.richTextBoxData_KeyDown);
            this.richTextBoxDataPresetLayout.Validating += new CancelEventHandler(this.richTextBoxData_Validating);
            // 
            // checkBoxDataSetPresetLayout
            // 
            this.checkBoxDataSetPresetLayout.Location = new Point(6, 95);
            this.checkBoxDataSetPresetLayout.Name = "checkBoxDataSetPresetLayout";
            this.checkBoxDataSetPresetLayout.Size = new Size(135, 24);
            this.checkBoxDataSetPresetLayout.TabIndex = 2;
            this.checkBoxDataSetPresetLayout.Text = "checkBoxDataSetPresetLayout";
            this.checkBoxDataSetPresetLayout.UseVisualStyleBackColor = true;
            this.checkBoxDataSetPresetLayout.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxInputMethodDateTimeAddValueReference
            // 
            this.groupBoxInputMethodDateTimeAddValueReference.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.radioButtonNotAddAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.radioButtonAddAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.comboBoxAdditionalTypeAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.numericUpDownAdditionalValueAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.groupBoxAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.checkBoxChangeAtPrintingDateTimeAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Controls.Add(this.buttonInputDetailDateTimeAddValueReference);
            this.groupBoxInputMethodDateTimeAddValueReference.Location = new Point(3, 3);
            this.groupBoxInputMethodDateTimeAddValueReference.Name = "groupBoxInputMethodDateTimeAddValueReference";
            this.groupBoxInputMethodDateTimeAddValueReference.Size = new Size(290, 242);
            this.groupBoxInputMethodDateTimeAddValueReference.TabIndex = 36;
            this.groupBoxInputMethodDateTimeAddValueReference.Text = "groupBoxInputMethodDateTimeAddValueReference";
            this.groupBoxInputMethodDateTimeAddValueReference.TabStop = false;
            // 
            // groupBoxAddValueReference
            // 
            this.groupBoxAddValueReference.Controls.Add(this.checkBoxAddValueReference);
            this.groupBoxAddValueReference.Controls.Add(this.radioButtonAddValueFieldReference);
            this.groupBoxAddValueReference.Controls.Add(this.radioButtonAddValueDataSetReference);
            this.groupBoxAddValueReference.Controls.Add(this.comboBoxAddValueReferenceItem);
            this.groupBoxAddValueReference.Location = new Point(6, 71);
            this.groupBoxAddValueReference.Name = "groupBoxAddValueReference";
            this.groupBoxAddValueReference.Size = new Size(278, 133);
            this.groupBoxAddValueReference.TabIndex = 4;
            this.groupBoxAddValueReference.Text = "groupBoxAddValueReference";
            this.groupBoxAddValueReference.TabStop = false;
            // 
            // comboBoxAddValueReferenceItem
            // 
            this.comboBoxAddValueReferenceItem.Location = new Point(6, 102);
            this.comboBoxAddValueReferenceItem.Name = "comboBoxAddValueReferenceItem";
            this.comboBoxAddValueReferenceItem.Size = new Size(130, 21);
            this.comboBoxAddValueReferenceItem.TabIndex = 3;
            this.comboBoxAddValueReferenceItem.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAddValueReferenceItem.FormattingEnabled = true;
            this.comboBoxAddValueReferenceItem.SelectionChangeCommitted += new EventHandler(this.comboBoxAddValueReferenceItem_SelectionChangeCommitted);
            // 
            // radioButtonAddValueFieldReference
            // 
            this.radioButtonAddValueFieldReference.Location = new Point(6, 46);
            this.radioButtonAddValueFieldReference.Name = "radioButtonAddValueFieldReference";
            this.radioButtonAddValueFieldReference.Size = new Size(135, 24);
            this.radioButtonAddValueFieldReference.TabIndex = 1;
            this.radioButtonAddValueFieldReference.Text = "radioButtonAddValueFieldReference";
            this.radioButtonAddValueFieldReference.UseVisualStyleBackColor = true;
            this.radioButtonAddValueFieldReference.Click += new EventHandler(this.RadioButtonInputMethodAddValueReference_Click);
            // 
            // radioButtonAddValueDataSetReference
            // 
            this.radioButtonAddValueDataSetReference.Location = new Point(6, 74);
            this.radioButtonAddValueDataSetReference.Name = "radioButtonAddValueDataSetReference";
            this.radioButtonAddValueDataSetReference.Size = new Size(135, 24);
            this.radioButtonAddValueDataSetReference.TabIndex = 2;
            this.radioButtonAddValueDataSetReference.Text = "radioButtonAddValueDataSetReference";
            this.radioButtonAddValueDataSetReference.UseVisualStyleBackColor = true;
            this.radioButtonAddValueDataSetReference.Click += new EventHandler(this.RadioButtonInputMethodAddValueReference_Click);
            // 
            // checkBoxAddValueReference
            // 
            this.checkBoxAddValueReference.Location = new Point(6, 18);
            this.checkBoxAddValueReference.Name = "checkBoxAddValueReference";
            this.checkBoxAddValueReference.Size = new Size(135, 24);
            this.checkBoxAddValueReference.TabIndex = 0;
            this.checkBoxAddValueReference.Text = "checkBoxAddValueReference";
            this.checkBoxAddValueReference.UseVisualStyleBackColor = true;
            this.checkBoxAddValueReference.Click += new EventHandler(this.CheckBox_Click);
            // 
            // buttonInputDetailDateTimeAddValueReference
            // 
            this.buttonInputDetailDateTimeAddValueReference.Location = new Point(145, 208);
            this.buttonInputDetailDateTimeAddValueReference.Name = "buttonInputDetailDateTimeAddValueReference";
            this.buttonInputDetailDateTimeAddValueReference.Size = new Size(75, 23);
            this.buttonInputDetailDateTimeAddValueReference.TabIndex = 6;
            this.buttonInputDetailDateTimeAddValueReference.Text = "buttonInputDetailDateTimeAddValueReference";
            this.buttonInputDetailDateTimeAddValueReference.UseVisualStyleBackColor = true;
            this.buttonInputDetailDateTimeAddValueReference.Click += new EventHandler(this.buttonInputDetailDateTime_Click);
            // 
            // checkBoxChangeAtPrintingDateTimeAddValueReference
            // 
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.Location = new Point(6, 208);
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.Name = "checkBoxChangeAtPrintingDateTimeAddValueReference";
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.Size = new Size(135, 24);
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.TabIndex = 5;
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.Text = "checkBoxChangeAtPrintingDateTimeAddValueReference";
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.UseVisualStyleBackColor = true;
            this.checkBoxChangeAtPrintingDateTimeAddValueReference.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxAdditionalTypeAddValueReference
            // 
            this.comboBoxAdditionalTypeAddValueReference.Location = new Point(6, 46);
            this.comboBoxAdditionalTypeAddValueReference.Name = "comboBoxAdditionalTypeAddValueReference";
            this.comboBoxAdditionalTypeAddValueReference.Size = new Size(130, 21);
            this.comboBoxAdditionalTypeAddValueReference.TabIndex = 2;
            this.comboBoxAdditionalTypeAddValueReference.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxAdditionalTypeAddValueReference.FormattingEnabled = true;
            this.comboBoxAdditionalTypeAddValueReference.SelectionChangeCommitted += new EventHandler(this.comboBoxAdditionalType_SelectionChangeCommitted);
            // 
            // numericUpDownAdditionalValueAddValueReference
            // 
            this.numericUpDownAdditionalValueAddValueReference.Location = new Point(140, 46);
            this.numericUpDownAdditionalValueAddValueReference.Name = "numericUpDownAdditionalValueAddValueReference";
            this.numericUpDownAdditionalValueAddValueReference.Size = new Size(70, 20);
            this.numericUpDownAdditionalValueAddValueReference.TabIndex = 3;
            this.numericUpDownAdditionalValueAddValueReference.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownAdditionalValueAddValueReference.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownAdditionalValueAddValueReference.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownAdditionalValueAddValueReference.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownAdditionalValueAddValueReference.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownAdditionalValueAddValueReference.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // radioButtonAddAddValueReference
            // 
            this.radioButtonAddAddValueReference.Location = new Point(145, 18);
            this.radioButtonAddAddValueReference.Name = "radioButtonAddAddValueReference";
            this.radioButtonAddAddValueReference.Size = new Size(135, 24);
            this.radioButtonAddAddValueReference.TabIndex = 1;
            this.radioButtonAddAddValueReference.Text = "radioButtonAddAddValueReference";
            this.radioButtonAddAddValueReference.UseVisualStyleBackColor = true;
            this.radioButtonAddAddValueReference.Click += new EventHandler(this.RadioButtonInputMethodDateAddAddValueReferencet_Click);
            // 
            // radioButtonNotAddAddValueReference
            // 
            this.radioButtonNotAddAddValueReference.Location = new Point(6, 18);
            this.radioButtonNotAddAddValueReference.Name = "radioButtonNotAddAddValueReference";
            this.radioButtonNotAddAddValueReference.Size = new Size(135, 24);
            this.radioButtonNotAddAddValueReference.TabIndex = 0;
            this.radioButtonNotAddAddValueReference.Text = "radioButtonNotAddAddValueReference";
            this.radioButtonNotAddAddValueReference.UseVisualStyleBackColor = true;
            this.radioButtonNotAddAddValueReference.Click += new EventHandler(this.RadioButtonInputMethodDateAddAddValueReferencet_Click);
            // 
            // groupBoxDataGraphicField
            // 
            this.groupBoxDataGraphicField.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDataGraphicField.Controls.Add(this.comboBoxData);
            this.groupBoxDataGraphicField.Controls.Add(this.checkBoxDataSetGraphicField);
            this.groupBoxDataGraphicField.Location = new Point(3, 3);
            this.groupBoxDataGraphicField.Name = "groupBoxDataGraphicField";
            this.groupBoxDataGraphicField.Size = new Size(290, 52);
            this.groupBoxDataGraphicField.TabIndex = 17;
            this.groupBoxDataGraphicField.Text = "groupBoxDataGraphicField";
            this.groupBoxDataGraphicField.TabStop = false;
            // 
            // checkBoxDataSetGraphicField
            // 
            this.checkBoxDataSetGraphicField.Location = new Point(140, 18);
            this.checkBoxDataSetGraphicField.Name = "checkBoxDataSetGraphicField";
            this.checkBoxDataSetGraphicField.Size = new Size(135, 24);
            this.checkBoxDataSetGraphicField.TabIndex = 1;
            this.checkBoxDataSetGraphicField.Text = "checkBoxDataSetGraphicField";
            this.checkBoxDataSetGraphicField.UseVisualStyleBackColor = true;
            this.checkBoxDataSetGraphicField.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxData
            // 
            this.comboBoxData.Location = new Point(6, 18);
            this.comboBoxData.Name = "comboBoxData";
            this.comboBoxData.Size = new Size(130, 21);
            this.comboBoxData.TabIndex = 0;
            this.comboBoxData.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxData.FormattingEnabled = true;
            this.comboBoxData.SelectionChangeCommitted += new EventHandler(this.comboBoxData_SelectionChangeCommitted);
            // 
            // groupBoxDataGraphicFieldPresetLayout
            // 
            this.groupBoxDataGraphicFieldPresetLayout.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxDataGraphicFieldPresetLayout.Controls.Add(this.comboBoxPresetTableDefinitionGraphicField);
            this.groupBoxDataGraphicFieldPresetLayout.Controls.Add(this.comboBoxDataPresetLayout);
            this.groupBoxDataGraphicFieldPresetLayout.Controls.Add(this.checkBoxDataSetGraphicFieldPresetLayout);
            this.groupBoxDataGraphicFieldPresetLayout.Location = new Point(3, 3);
            this.groupBoxDataGraphicFieldPresetLayout.Name = "groupBoxDataGraphicFieldPresetLayout";
            this.groupBoxDataGraphicFieldPresetLayout.Size = new Size(290, 77);
            this.groupBoxDataGraphicFieldPresetLayout.TabIndex = 18;
            this.groupBoxDataGraphicFieldPresetLayout.Text = "groupBoxDataGraphicFieldPresetLayout";
            this.groupBoxDataGraphicFieldPresetLayout.TabStop = false;
            // 
            // comboBoxPresetTableDefinitionGraphicField
            // 
            this.comboBoxPresetTableDefinitionGraphicField.Location = new Point(6, 18);
            this.comboBoxPresetTableDefinitionGraphicField.Name = "comboBoxPresetTableDefinitionGraphicField";
            this.comboBoxPresetTableDefinitionGraphicField.Size = new Size(130, 21);
            this.comboBoxPresetTableDefinitionGraphicField.TabIndex = 0;
            this.comboBoxPresetTableDefinitionGraphicField.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPresetTableDefinitionGraphicField.FormattingEnabled = true;
            this.comboBoxPresetTableDefinitionGraphicField.SelectionChangeCommitted += new EventHandler(this.comboBoxPresetTableDefinition_SelectionChangeCommitted);
            // 
            // checkBoxDataSetGraphicFieldPresetLayout
            // 
            this.checkBoxDataSetGraphicFieldPresetLayout.Location = new Point(6, 43);
            this.checkBoxDataSetGraphicFieldPresetLayout.Name = "checkBoxDataSetGraphicFieldPresetLayout";
            this.checkBoxDataSetGraphicFieldPresetLayout.Size = new Size(135, 24);
            this.checkBoxDataSetGraphicFieldPresetLayout.TabIndex = 2;
            this.checkBoxDataSetGraphicFieldPresetLayout.Text = "checkBoxDataSetGraphicFieldPresetLayout";
            this.checkBoxDataSetGraphicFieldPresetLayout.UseVisualStyleBackColor = true;
            this.checkBoxDataSetGraphicFieldPresetLayout.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxDataPresetLayout
            // 
            this.comboBoxDataPresetLayout.Location = new Point(140, 18);
            this.comboBoxDataPresetLayout.Name = "comboBoxDataPresetLayout";
            this.comboBoxDataPresetLayout.Size = new Size(130, 21);
            this.comboBoxDataPresetLayout.TabIndex = 1;
            this.comboBoxDataPresetLayout.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDataPresetLayout.FormattingEnabled = true;
            this.comboBoxDataPresetLayout.SelectionChangeCommitted += new EventHandler(this.comboBoxData_SelectionChangeCommitted);
            // 
            // groupBoxGraphicSelect
            // 
            this.groupBoxGraphicSelect.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxGraphicSelect.Controls.Add(this.radioButtonDirectGraphic);
            this.groupBoxGraphicSelect.Controls.Add(this.radioButtonGraphicNoFixed);
            this.groupBoxGraphicSelect.Controls.Add(this.radioButtonGraphicNoDataSet);
            this.groupBoxGraphicSelect.Controls.Add(this.comboBoxPresetTableDefinitionGraphic);
            this.groupBoxGraphicSelect.Controls.Add(this.buttonSelectGraphic);
            this.groupBoxGraphicSelect.Location = new Point(3, 3);
            this.groupBoxGraphicSelect.Name = "groupBoxGraphicSelect";
            this.groupBoxGraphicSelect.Size = new Size(290, 107);
            this.groupBoxGraphicSelect.TabIndex = 22;
            this.groupBoxGraphicSelect.Text = "groupBoxGraphicSelect";
            this.groupBoxGraphicSelect.TabStop = false;
            // 
            // comboBoxPresetTableDefinitionGraphic
            // 
            this.comboBoxPresetTableDefinitionGraphic.Location = new Point(145, 46);
            this.comboBoxPresetTableDefinitionGraphic.Name = "comboBoxPresetTableDefinitionGraphic";
            this.comboBoxPresetTableDefinitionGraphic.Size = new Size(130, 21);
            this.comboBoxPresetTableDefinitionGraphic.TabIndex = 3;
            this.comboBoxPresetTableDefinitionGraphic.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPresetTableDefinitionGraphic.FormattingEnabled = true;
            this.comboBoxPresetTableDefinitionGraphic.SelectionChangeCommitted += new EventHandler(this.comboBoxPresetTableDefinitionGraphic_SelectionChangeCommitted);
            // 
            // radioButtonGraphicNoDataSet
            // 
            this.radioButtonGraphicNoDataSet.Location = new Point(6, 46);
            this.radioButtonGraphicNoDataSet.Name = "radioButtonGraphicNoDataSet";
            this.radioButtonGraphicNoDataSet.Size = new Size(135, 24);
            this.radioButtonGraphicNoDataSet.TabIndex = 2;
            this.radioButtonGraphicNoDataSet.Text = "radioButtonGraphicNoDataSet";
            this.radioButtonGraphicNoDataSet.UseVisualStyleBackColor = true;
            this.radioButtonGraphicNoDataSet.Click += new EventHandler(this.RadioButtonGraphicType_Click);
            // 
            // radioButtonGraphicNoFixed
            // 
            this.radioButtonGraphicNoFixed.Location = new Point(145, 18);
            this.radioButtonGraphicNoFixed.Name = "radioButtonGraphicNoFixed";
            this.radioButtonGraphicNoFixed.Size = new Size(135, 24);
            this.radioButtonGraphicNoFixed.TabIndex = 1;
            this.radioButtonGraphicNoFixed.Text = "radioButtonGraphicNoFixed";
            this.radioButtonGraphicNoFixed.UseVisualStyleBackColor = true;
            this.radioButtonGraphicNoFixed.Click += new EventHandler(this.RadioButtonGraphicType_Click);
            // 
            // radioButtonDirectGraphic
            // 
            this.radioButtonDirectGraphic.Location = new Point(6, 18);
            this.radioButtonDirectGraphic.Name = "radioButtonDirectGraphic";
            this.radioButtonDirectGraphic.Size = new Size(135, 24);
            this.radioButtonDirectGraphic.TabIndex = 0;
            this.radioButtonDirectGraphic.Text = "radioButtonDirectGraphic";
            this.radioButtonDirectGraphic.UseVisualStyleBackColor = true;
            this.radioButtonDirectGraphic.Click += new EventHandler(this.RadioButtonGraphicType_Click);
            // 
            // buttonSelectGraphic
            // 
            this.buttonSelectGraphic.Location = new Point(6, 74);
            this.buttonSelectGraphic.Name = "buttonSelectGraphic";
            this.buttonSelectGraphic.Size = new Size(75, 23);
            this.buttonSelectGraphic.TabIndex = 4;
            this.buttonSelectGraphic.Text = "buttonSelectGraphic";
            this.buttonSelectGraphic.UseVisualStyleBackColor = true;
            this.buttonSelectGraphic.Click += new EventHandler(this.buttonSelectGraphic_Click);
            // 
            // groupBoxGraphicSelectInput
            // 
            this.groupBoxGraphicSelectInput.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxGraphicSelectInput.Controls.Add(this.radioButtonDirectGraphicInput);
            this.groupBoxGraphicSelectInput.Controls.Add(this.radioButtonGraphicNoFixedInput);
            this.groupBoxGraphicSelectInput.Controls.Add(this.radioButtonGraphicNoDataSetInput);
            this.groupBoxGraphicSelectInput.Controls.Add(this.comboBoxPresetTableDefinitionGraphicInput);
            this.groupBoxGraphicSelectInput.Controls.Add(this.buttonSelectGraphicInput);
            this.groupBoxGraphicSelectInput.Controls.Add(this.buttonClearGraphicInput);
            this.groupBoxGraphicSelectInput.Controls.Add(this.checkBoxChangeAtPrintingGraphic);
            this.groupBoxGraphicSelectInput.Controls.Add(this.labelDithering);
            this.groupBoxGraphicSelectInput.Controls.Add(this.comboBoxGraphicBinarizationMethod);
            this.groupBoxGraphicSelectInput.Location = new Point(3, 3);
            this.groupBoxGraphicSelectInput.Name = "groupBoxGraphicSelectInput";
            this.groupBoxGraphicSelectInput.Size = new Size(290, 160);
            this.groupBoxGraphicSelectInput.TabIndex = 23;
            this.groupBoxGraphicSelectInput.Text = "groupBoxGraphicSelectInput";
            this.groupBoxGraphicSelectInput.TabStop = false;
            // 
            // buttonClearGraphicInput
            // 
            this.buttonClearGraphicInput.Location = new Point(85, 74);
            this.buttonClearGraphicInput.Name = "buttonClearGraphicInput";
            this.buttonClearGraphicInput.Size = new Size(75, 23);
            this.buttonClearGraphicInput.TabIndex = 5;
            this.buttonClearGraphicInput.Text = "buttonClearGraphicInput";
            this.buttonClearGraphicInput.UseVisualStyleBackColor = true;
            this.buttonClearGraphicInput.Click += new EventHandler(this.buttonClearGraphicInput_Click);
            // 
            // labelDithering
            // 
            this.labelDithering.Location = new Point(145, 101);
            this.labelDithering.Name = "labelDithering";
            this.labelDithering.Size = new Size(90, 21);
            this.labelDithering.TabIndex = 7;
            this.labelDithering.Text = "labelDithering";
            this.labelDithering.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxGraphicBinarizationMethod
            // 
            this.comboBoxGraphicBinarizationMethod.Location = new Point(6, 129);
            this.comboBoxGraphicBinarizationMethod.Name = "comboBoxGraphicBinarizationMethod";
            this.comboBoxGraphicBinarizationMethod.Size = new Size(130, 21);
            this.comboBoxGraphicBinarizationMethod.TabIndex = 8;
            this.comboBoxGraphicBinarizationMethod.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxGraphicBinarizationMethod.FormattingEnabled = true;
            this.comboBoxGraphicBinarizationMethod.SelectionChangeCommitted += new EventHandler(this.comboBoxGraphicBinarizationMethod_SelectionChangeCommitted);
            // 
            // checkBoxChangeAtPrintingGraphic
            // 
            this.checkBoxChangeAtPrintingGraphic.Location = new Point(6, 101);
            this.checkBoxChangeAtPrintingGraphic.Name = "checkBoxChangeAtPrintingGraphic";
            this.checkBoxChangeAtPrintingGraphic.Size = new Size(135, 24);
            this.checkBoxChangeAtPrintingGraphic.TabIndex = 6;
            this.checkBoxChangeAtPrintingGraphic.Text = "checkBoxChangeAtPrintingGraphic";
            this.checkBoxChangeAtPrintingGraphic.UseVisualStyleBackColor = true;
            this.checkBoxChangeAtPrintingGraphic.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxPresetTableDefinitionGraphicInput
            // 
            this.comboBoxPresetTableDefinitionGraphicInput.Location = new Point(145, 46);
            this.comboBoxPresetTableDefinitionGraphicInput.Name = "comboBoxPresetTableDefinitionGraphicInput";
            this.comboBoxPresetTableDefinitionGraphicInput.Size = new Size(130, 21);
            this.comboBoxPresetTableDefinitionGraphicInput.TabIndex = 3;
            this.comboBoxPresetTableDefinitionGraphicInput.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPresetTableDefinitionGraphicInput.FormattingEnabled = true;
            this.comboBoxPresetTableDefinitionGraphicInput.SelectionChangeCommitted += new EventHandler(this.comboBoxPresetTableDefinitionGraphic_SelectionChangeCommitted);
            // 
            // radioButtonGraphicNoDataSetInput
            // 
            this.radioButtonGraphicNoDataSetInput.Location = new Point(6, 46);
            this.radioButtonGraphicNoDataSetInput.Name = "radioButtonGraphicNoDataSetInput";
            this.radioButtonGraphicNoDataSetInput.Size = new Size(135, 24);
            this.radioButtonGraphicNoDataSetInput.TabIndex = 2;
            this.radioButtonGraphicNoDataSetInput.Text = "radioButtonGraphicNoDataSetInput";
            this.radioButtonGraphicNoDataSetInput.UseVisualStyleBackColor = true;
            this.radioButtonGraphicNoDataSetInput.Click += new EventHandler(this.RadioButtonGraphicTypeInput_Click);
            // 
            // radioButtonGraphicNoFixedInput
            // 
            this.radioButtonGraphicNoFixedInput.Location = new Point(145, 18);
            this.radioButtonGraphicNoFixedInput.Name = "radioButtonGraphicNoFixedInput";
            this.radioButtonGraphicNoFixedInput.Size = new Size(135, 24);
            this.radioButtonGraphicNoFixedInput.TabIndex = 1;
            this.radioButtonGraphicNoFixedInput.Text = "radioButtonGraphicNoFixedInput";
            this.radioButtonGraphicNoFixedInput.UseVisualStyleBackColor = true;
            this.radioButtonGraphicNoFixedInput.Click += new EventHandler(this.RadioButtonGraphicTypeInput_Click);
            // 
            // radioButtonDirectGraphicInput
            // 
            this.radioButtonDirectGraphicInput.Location = new Point(6, 18);
            this.radioButtonDirectGraphicInput.Name = "radioButtonDirectGraphicInput";
            this.radioButtonDirectGraphicInput.Size = new Size(135, 24);
            this.radioButtonDirectGraphicInput.TabIndex = 0;
            this.radioButtonDirectGraphicInput.Text = "radioButtonDirectGraphicInput";
            this.radioButtonDirectGraphicInput.UseVisualStyleBackColor = true;
            this.radioButtonDirectGraphicInput.Click += new EventHandler(this.RadioButtonGraphicTypeInput_Click);
            // 
            // buttonSelectGraphicInput
            // 
            this.buttonSelectGraphicInput.Location = new Point(6, 74);
            this.buttonSelectGraphicInput.Name = "buttonSelectGraphicInput";
            this.buttonSelectGraphicInput.Size = new Size(75, 23);
            this.buttonSelectGraphicInput.TabIndex = 4;
            this.buttonSelectGraphicInput.Text = "buttonSelectGraphicInput";
            this.buttonSelectGraphicInput.UseVisualStyleBackColor = true;
            this.buttonSelectGraphicInput.Click += new EventHandler(this.buttonSelectGraphic_Click);
            // 
            // panelFontEmbedding
            // 
            this.panelFontEmbedding.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelFontEmbedding.Controls.Add(this.checkBoxFontEmbedding);
            this.panelFontEmbedding.Location = new Point(3, 3);
            this.panelFontEmbedding.Name = "panelFontEmbedding";
            this.panelFontEmbedding.Size = new Size(290, 31);
            this.panelFontEmbedding.TabIndex = 6;
            // 
            // checkBoxFontEmbedding
            // 
            this.checkBoxFontEmbedding.Location = new Point(3, 3);
            this.checkBoxFontEmbedding.Name = "checkBoxFontEmbedding";
            this.checkBoxFontEmbedding.Size = new Size(135, 24);
            this.checkBoxFontEmbedding.TabIndex = 0;
            this.checkBoxFontEmbedding.Text = "checkBoxFontEmbedding";
            this.checkBoxFontEmbedding.UseVisualStyleBackColor = true;
            this.checkBoxFontEmbedding.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxAditionalFunctionSequence
            // 
            this.groupBoxAditionalFunctionSequence.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.lblAddAndSubSequenceValue);
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.numericUpDownAddAndSubSequenceValue);
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.checkBoxSaveSequenceValue);
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.lblClearTimingSequenceValue);
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.comboBoxClearTimingSequenceValue);
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.buttonSequenceCountValueReference);
            this.groupBoxAditionalFunctionSequence.Controls.Add(this.checkBoxSequenceEnterPasswordChange);
            this.groupBoxAditionalFunctionSequence.Location = new Point(3, 3);
            this.groupBoxAditionalFunctionSequence.Name = "groupBoxAditionalFunctionSequence";
            this.groupBoxAditionalFunctionSequence.Size = new Size(290, 132);
            this.groupBoxAditionalFunctionSequence.TabIndex = 13;
            this.groupBoxAditionalFunctionSequence.Text = "groupBoxAditionalFunctionSequence";
            this.groupBoxAditionalFunctionSequence.TabStop = false;
            // 
            // labelCategorySmall
            // 
            this.labelCategorySmall.Location = new Point(6, 68);
            this.labelCategorySmall.Name = "labelCategorySmall";
            this.labelCategorySmall.Size = new Size(90, 21);
            this.labelCategorySmall.TabIndex = 4;
            this.labelCategorySmall.Text = "labelCategorySmall";
            this.labelCategorySmall.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // labelCategoryMiddle
            // 
            this.labelCategoryMiddle.Location = new Point(6, 43);
            this.labelCategoryMiddle.Name = "labelCategoryMiddle";
            this.labelCategoryMiddle.Size = new Size(90, 21);
            this.labelCategoryMiddle.TabIndex = 2;
            this.labelCategoryMiddle.Text = "labelCategoryMiddle";
            this.labelCategoryMiddle.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxCategorySmall
            // 
            this.comboBoxCategorySmall.Location = new Point(100, 68);
            this.comboBoxCategorySmall.Name = "comboBoxCategorySmall";
            this.comboBoxCategorySmall.Size = new Size(130, 21);
            this.comboBoxCategorySmall.TabIndex = 5;
            this.comboBoxCategorySmall.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCategorySmall.FormattingEnabled = true;
            // 
            // comboBoxCategoryMiddle
            // 
            this.comboBoxCategoryMiddle.Location = new Point(100, 43);
            this.comboBoxCategoryMiddle.Name = "comboBoxCategoryMiddle";
            this.comboBoxCategoryMiddle.Size = new Size(130, 21);
            this.comboBoxCategoryMiddle.TabIndex = 3;
            this.comboBoxCategoryMiddle.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCategoryMiddle.FormattingEnabled = true;
            // 
            // comboBoxCategoryLarge
            // 
            this.comboBoxCategoryLarge.Location = new Point(100, 18);
            this.comboBoxCategoryLarge.Name = "comboBoxCategoryLarge";
            this.comboBoxCategoryLarge.Size = new Size(130, 21);
            this.comboBoxCategoryLarge.TabIndex = 1;
            this.comboBoxCategoryLarge.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxCategoryLarge.FormattingEnabled = true;
            // 
            // labelCategoryLarge
            // 
            this.labelCategoryLarge.Location = new Point(6, 18);
            this.labelCategoryLarge.Name = "labelCategoryLarge";
            this.labelCategoryLarge.Size = new Size(90, 21);
            this.labelCategoryLarge.TabIndex = 0;
            this.labelCategoryLarge.Text = "labelCategoryLarge";
            this.labelCategoryLarge.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonSequenceCountValueReference
            // 
            this.buttonSequenceCountValueReference.Location = new Point(140, 71);
            this.buttonSequenceCountValueReference.Name = "buttonSequenceCountValueReference";
            this.buttonSequenceCountValueReference.Size = new Size(75, 23);
            this.buttonSequenceCountValueReference.TabIndex = 5;
            this.buttonSequenceCountValueReference.Text = "buttonSequenceCountValueReference";
            this.buttonSequenceCountValueReference.UseVisualStyleBackColor = true;
            this.buttonSequenceCountValueReference.Click += new EventHandler(this.buttonSequenceDetail_Click);
            // 
            // comboBoxClearTimingSequenceValue
            // 
            this.comboBoxClearTimingSequenceValue.Location = new Point(6, 71);
            this.comboBoxClearTimingSequenceValue.Name = "comboBoxClearTimingSequenceValue";
            this.comboBoxClearTimingSequenceValue.Size = new Size(130, 21);
            this.comboBoxClearTimingSequenceValue.TabIndex = 4;
            this.comboBoxClearTimingSequenceValue.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxClearTimingSequenceValue.FormattingEnabled = true;
            this.comboBoxClearTimingSequenceValue.SelectionChangeCommitted += new EventHandler(this.comboBoxClearTimingSequence_SelectionChangeCommitted);
            // 
            // lblClearTimingSequenceValue
            // 
            this.lblClearTimingSequenceValue.Location = new Point(145, 43);
            this.lblClearTimingSequenceValue.Name = "lblClearTimingSequenceValue";
            this.lblClearTimingSequenceValue.Size = new Size(90, 21);
            this.lblClearTimingSequenceValue.TabIndex = 3;
            this.lblClearTimingSequenceValue.Text = "lblClearTimingSequenceValue";
            this.lblClearTimingSequenceValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // checkBoxSaveSequenceValue
            // 
            this.checkBoxSaveSequenceValue.Location = new Point(6, 43);
            this.checkBoxSaveSequenceValue.Name = "checkBoxSaveSequenceValue";
            this.checkBoxSaveSequenceValue.Size = new Size(135, 24);
            this.checkBoxSaveSequenceValue.TabIndex = 2;
            this.checkBoxSaveSequenceValue.Text = "checkBoxSaveSequenceValue";
            this.checkBoxSaveSequenceValue.UseVisualStyleBackColor = true;
            this.checkBoxSaveSequenceValue.Click += new EventHandler(this.CheckBox_Click);
            // 
            // lblAddAndSubSequenceValue
            // 
            this.lblAddAndSubSequenceValue.Location = new Point(6, 18);
            this.lblAddAndSubSequenceValue.Name = "lblAddAndSubSequenceValue";
            this.lblAddAndSubSequenceValue.Size = new Size(90, 21);
            this.lblAddAndSubSequenceValue.TabIndex = 0;
            this.lblAddAndSubSequenceValue.Text = "lblAddAndSubSequenceValue";
            this.lblAddAndSubSequenceValue.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // panelRange
            // 
            this.panelRange.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelRange.Controls.Add(this.lblRange);
            this.panelRange.Controls.Add(this.numericUpDownMinimumSequenceValue);
            this.panelRange.Controls.Add(this.lblSequenceSep);
            this.panelRange.Controls.Add(this.numericUpDownMaximumSequenceValue);
            this.panelRange.Location = new Point(3, 3);
            this.panelRange.Name = "panelRange";
            this.panelRange.Size = new Size(290, 52);
            this.panelRange.TabIndex = 12;
            // 
            // lblRange
            // 
            this.lblRange.Location = new Point(3, 3);
            this.lblRange.Name = "lblRange";
            this.lblRange.Size = new Size(90, 21);
            this.lblRange.TabIndex = 0;
            this.lblRange.Text = "lblRange";
            this.lblRange.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownMaximumSequenceValue
            // 
            this.numericUpDownMaximumSequenceValue.Location = new Point(3, 28);
            this.numericUpDownMaximumSequenceValue.Name = "numericUpDownMaximumSequenceValue";
            this.numericUpDownMaximumSequenceValue.Size = new Size(70, 20);
            this.numericUpDownMaximumSequenceValue.TabIndex = 3;
            this.numericUpDownMaximumSequenceValue.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownMaximumSequenceValue.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownMaximumSequenceValue.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownMaximumSequenceValue.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownMaximumSequenceValue.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownMaximumSequenceValue.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // lblSequenceSep
            // 
            this.lblSequenceSep.Location = new Point(171, 3);
            this.lblSequenceSep.Name = "lblSequenceSep";
            this.lblSequenceSep.Size = new Size(90, 21);
            this.lblSequenceSep.TabIndex = 2;
            this.lblSequenceSep.Text = "lblSequenceSep";
            this.lblSequenceSep.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDownMinimumSequenceValue
            // 
            this.numericUpDownMinimumSequenceValue.Location = new Point(97, 3);
            this.numericUpDownMinimumSequenceValue.Name = "numericUpDownMinimumSequenceValue";
            this.numericUpDownMinimumSequenceValue.Size = new Size(70, 20);
            this.numericUpDownMinimumSequenceValue.TabIndex = 1;
            this.numericUpDownMinimumSequenceValue.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownMinimumSequenceValue.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownMinimumSequenceValue.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownMinimumSequenceValue.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownMinimumSequenceValue.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownMinimumSequenceValue.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // numericUpDownAddAndSubSequenceValue
            // 
            this.numericUpDownAddAndSubSequenceValue.Location = new Point(100, 18);
            this.numericUpDownAddAndSubSequenceValue.Name = "numericUpDownAddAndSubSequenceValue";
            this.numericUpDownAddAndSubSequenceValue.Size = new Size(70, 20);
            this.numericUpDownAddAndSubSequenceValue.TabIndex = 1;
            this.numericUpDownAddAndSubSequenceValue.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDownAddAndSubSequenceValue.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDownAddAndSubSequenceValue.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownAddAndSubSequenceValue.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDownAddAndSubSequenceValue.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownAddAndSubSequenceValue.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownAddAndSubSequenceValue.UpDown += new EventHandler<ExtendedNumericUpDown.UpDownEventArgs>(this.NumericUpDown_UpDown);
            // 
            // panelConditionTable
            // 
            this.panelConditionTable.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelConditionTable.Controls.Add(this.buttonConditionTable);
            this.panelConditionTable.Location = new Point(3, 3);
            this.panelConditionTable.Name = "panelConditionTable";
            this.panelConditionTable.Size = new Size(290, 30);
            this.panelConditionTable.TabIndex = 40;
            // 
            // buttonConditionTable
            // 
            this.buttonConditionTable.Location = new Point(3, 3);
            this.buttonConditionTable.Name = "buttonConditionTable";
            this.buttonConditionTable.Size = new Size(75, 23);
            this.buttonConditionTable.TabIndex = 0;
            this.buttonConditionTable.Text = "buttonConditionTable";
            this.buttonConditionTable.UseVisualStyleBackColor = true;
            this.buttonConditionTable.Click += new EventHandler(this.buttonConditionTable_Click);
            // 
            // panelContainerMaster
            // 
            this.panelContainerMaster.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelContainerMaster.Controls.Add(this.labelContainerMaster);
            this.panelContainerMaster.Controls.Add(this.comboBoxContainerMaster);
            this.panelContainerMaster.Location = new Point(3, 3);
            this.panelContainerMaster.Name = "panelContainerMaster";
            this.panelContainerMaster.Size = new Size(290, 28);
            this.panelContainerMaster.TabIndex = 11;
            // 
            // labelContainerMaster
            // 
            this.labelContainerMaster.Location = new Point(3, 3);
            this.labelContainerMaster.Name = "labelContainerMaster";
            this.labelContainerMaster.Size = new Size(90, 21);
            this.labelContainerMaster.TabIndex = 0;
            this.labelContainerMaster.Text = "labelContainerMaster";
            this.labelContainerMaster.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // comboBoxContainerMaster
            // 
            this.comboBoxContainerMaster.Location = new Point(97, 3);
            this.comboBoxContainerMaster.Name = "comboBoxContainerMaster";
            this.comboBoxContainerMaster.Size = new Size(130, 21);
            this.comboBoxContainerMaster.TabIndex = 1;
            this.comboBoxContainerMaster.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxContainerMaster.FormattingEnabled = true;
            // 
            // cmbSendTiming
            // 
            this.cmbSendTiming.Location = new Point(100, 46);
            this.cmbSendTiming.Name = "cmbSendTiming";
            this.cmbSendTiming.Size = new Size(130, 21);
            this.cmbSendTiming.TabIndex = 3;
            this.cmbSendTiming.DropDownStyle = ComboBoxStyle.DropDownList;
            this.cmbSendTiming.FormattingEnabled = true;
            this.cmbSendTiming.SelectionChangeCommitted += new EventHandler(this.cmbSendTiming_SelectionChangeCommitted);
            // 
            // lblSendTiming
            // 
            this.lblSendTiming.Location = new Point(6, 46);
            this.lblSendTiming.Name = "lblSendTiming";
            this.lblSendTiming.Size = new Size(90, 21);
            this.lblSendTiming.TabIndex = 2;
            this.lblSendTiming.Text = "lblSendTiming";
            this.lblSendTiming.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // buttonDisplay
            // 
            this.buttonDisplay.Location = new Point(6, 46);
            this.buttonDisplay.Name = "buttonDisplay";
            this.buttonDisplay.Size = new Size(75, 23);
            this.buttonDisplay.TabIndex = 2;
            this.buttonDisplay.Text = "buttonDisplay";
            this.buttonDisplay.UseVisualStyleBackColor = true;
            this.buttonDisplay.Click += new EventHandler(this.buttonDisplayDetail_Click);
            // 
            // buttonDisplayDetailGraphic
            // 
            this.buttonDisplayDetailGraphic.Location = new Point(6, 130);
            this.buttonDisplayDetailGraphic.Name = "buttonDisplayDetailGraphic";
            this.buttonDisplayDetailGraphic.Size = new Size(75, 23);
            this.buttonDisplayDetailGraphic.TabIndex = 8;
            this.buttonDisplayDetailGraphic.Text = "buttonDisplayDetailGraphic";
            this.buttonDisplayDetailGraphic.UseVisualStyleBackColor = true;
            this.buttonDisplayDetailGraphic.Click += new EventHandler(this.buttonDisplayDetail_Click);
            // 
            // buttonHeightRelativePosition
            // 
            this.buttonHeightRelativePosition.Location = new Point(6, 68);
            this.buttonHeightRelativePosition.Name = "buttonHeightRelativePosition";
            this.buttonHeightRelativePosition.Size = new Size(75, 23);
            this.buttonHeightRelativePosition.TabIndex = 6;
            this.buttonHeightRelativePosition.Text = "buttonHeightRelativePosition";
            this.buttonHeightRelativePosition.UseVisualStyleBackColor = true;
            this.buttonHeightRelativePosition.Click += new EventHandler(this.buttonRelative_Click);
            // 
            // buttonWidthRelative
            // 
            this.buttonWidthRelative.Location = new Point(6, 93);
            this.buttonWidthRelative.Name = "buttonWidthRelative";
            this.buttonWidthRelative.Size = new Size(75, 23);
            this.buttonWidthRelative.TabIndex = 8;
            this.buttonWidthRelative.Text = "buttonWidthRelative";
            this.buttonWidthRelative.UseVisualStyleBackColor = true;
            this.buttonWidthRelative.Click += new EventHandler(this.buttonRelative_Click);
            // 
            // cbxAutoAdjust
            // 
            this.cbxAutoAdjust.Location = new Point(145, 227);
            this.cbxAutoAdjust.Name = "cbxAutoAdjust";
            this.cbxAutoAdjust.Size = new Size(135, 24);
            this.cbxAutoAdjust.TabIndex = 18;
            this.cbxAutoAdjust.Text = "cbxAutoAdjust";
            this.cbxAutoAdjust.UseVisualStyleBackColor = true;
            this.cbxAutoAdjust.Click += new EventHandler(this.CheckBox_Click);
            // 
            // panelMasterEdit
            // 
            this.panelMasterEdit.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.panelMasterEdit.Controls.Add(this.checkBoxMasterEdit);
            this.panelMasterEdit.Location = new Point(3, 3);
            this.panelMasterEdit.Name = "panelMasterEdit";
            this.panelMasterEdit.Size = new Size(290, 31);
            this.panelMasterEdit.TabIndex = 7;
            // 
            // checkBoxMasterEdit
            // 
            this.checkBoxMasterEdit.Location = new Point(3, 3);
            this.checkBoxMasterEdit.Name = "checkBoxMasterEdit";
            this.checkBoxMasterEdit.Size = new Size(135, 24);
            this.checkBoxMasterEdit.TabIndex = 0;
            this.checkBoxMasterEdit.Text = "checkBoxMasterEdit";
            this.checkBoxMasterEdit.UseVisualStyleBackColor = true;
            this.checkBoxMasterEdit.Click += new EventHandler(this.CheckBox_Click);
            // 
            // cbxAutoWidthReduction
            // 
            this.cbxAutoWidthReduction.Location = new Point(6, 255);
            this.cbxAutoWidthReduction.Name = "cbxAutoWidthReduction";
            this.cbxAutoWidthReduction.Size = new Size(135, 24);
            this.cbxAutoWidthReduction.TabIndex = 19;
            this.cbxAutoWidthReduction.Text = "cbxAutoWidthReduction";
            this.cbxAutoWidthReduction.UseVisualStyleBackColor = true;
            this.cbxAutoWidthReduction.Click += new EventHandler(this.CheckBox_Click);
            // 
            // checkBoxSequenceEnterPasswordChange
            // 
            this.checkBoxSequenceEnterPasswordChange.Location = new Point(6, 98);
            this.checkBoxSequenceEnterPasswordChange.Name = "checkBoxSequenceEnterPasswordChange";
            this.checkBoxSequenceEnterPasswordChange.Size = new Size(135, 24);
            this.checkBoxSequenceEnterPasswordChange.TabIndex = 6;
            this.checkBoxSequenceEnterPasswordChange.Text = "checkBoxSequenceEnterPasswordChange";
            this.checkBoxSequenceEnterPasswordChange.UseVisualStyleBackColor = true;
            this.checkBoxSequenceEnterPasswordChange.Click += new EventHandler(this.CheckBox_Click);
            // 
            // groupBoxPrintOfNumber
            // 
            this.groupBoxPrintOfNumber.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Left) | AnchorStyles.Right));
            this.groupBoxPrintOfNumber.Controls.Add(this.radioButtonPrintInput);
            this.groupBoxPrintOfNumber.Controls.Add(this.radioButtonPrintFixed);
            this.groupBoxPrintOfNumber.Controls.Add(this.radioButtonPrintReference);
            this.groupBoxPrintOfNumber.Controls.Add(this.label1);
            this.groupBoxPrintOfNumber.Controls.Add(this.numericUpDown1);
            this.groupBoxPrintOfNumber.Controls.Add(this.comboBoxPrintReference);
            this.groupBoxPrintOfNumber.Controls.Add(this.comboBoxDataSetLayout);
            this.groupBoxPrintOfNumber.Controls.Add(this.checkBoxPrintDataSet);
            this.groupBoxPrintOfNumber.Controls.Add(this.buttonPrintDetail);
            this.groupBoxPrintOfNumber.Location = new Point(3, 3);
            this.groupBoxPrintOfNumber.Name = "groupBoxPrintOfNumber";
            this.groupBoxPrintOfNumber.Size = new Size(290, 160);
            this.groupBoxPrintOfNumber.TabIndex = 39;
            this.groupBoxPrintOfNumber.Text = "groupBoxPrintOfNumber";
            this.groupBoxPrintOfNumber.TabStop = false;
            // 
            // radioButtonPrintReference
            // 
            this.radioButtonPrintReference.Location = new Point(6, 46);
            this.radioButtonPrintReference.Name = "radioButtonPrintReference";
            this.radioButtonPrintReference.Size = new Size(135, 24);
            this.radioButtonPrintReference.TabIndex = 2;
            this.radioButtonPrintReference.Text = "radioButtonPrintReference";
            this.radioButtonPrintReference.UseVisualStyleBackColor = true;
            this.radioButtonPrintReference.Click += new EventHandler(this.radioButtonPrintOfNumber_Click);
            // 
            // radioButtonPrintFixed
            // 
            this.radioButtonPrintFixed.Location = new Point(145, 18);
            this.radioButtonPrintFixed.Name = "radioButtonPrintFixed";
            this.radioButtonPrintFixed.Size = new Size(135, 24);
            this.radioButtonPrintFixed.TabIndex = 1;
            this.radioButtonPrintFixed.Text = "radioButtonPrintFixed";
            this.radioButtonPrintFixed.UseVisualStyleBackColor = true;
            this.radioButtonPrintFixed.Click += new EventHandler(this.radioButtonPrintOfNumber_Click);
            // 
            // radioButtonPrintInput
            // 
            this.radioButtonPrintInput.Location = new Point(6, 18);
            this.radioButtonPrintInput.Name = "radioButtonPrintInput";
            this.radioButtonPrintInput.Size = new Size(135, 24);
            this.radioButtonPrintInput.TabIndex = 0;
            this.radioButtonPrintInput.Text = "radioButtonPrintInput";
            this.radioButtonPrintInput.UseVisualStyleBackColor = true;
            this.radioButtonPrintInput.Click += new EventHandler(this.radioButtonPrintOfNumber_Click);
            // 
            // comboBoxPrintReference
            // 
            this.comboBoxPrintReference.Location = new Point(80, 74);
            this.comboBoxPrintReference.Name = "comboBoxPrintReference";
            this.comboBoxPrintReference.Size = new Size(130, 21);
            this.comboBoxPrintReference.TabIndex = 5;
            this.comboBoxPrintReference.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxPrintReference.FormattingEnabled = true;
            this.comboBoxPrintReference.SelectionChangeCommitted += new EventHandler(this.comboBoxPrintReference_SelectionChangeCommitted);
            // 
            // checkBoxPrintDataSet
            // 
            this.checkBoxPrintDataSet.Location = new Point(140, 99);
            this.checkBoxPrintDataSet.Name = "checkBoxPrintDataSet";
            this.checkBoxPrintDataSet.Size = new Size(135, 24);
            this.checkBoxPrintDataSet.TabIndex = 7;
            this.checkBoxPrintDataSet.Text = "checkBoxPrintDataSet";
            this.checkBoxPrintDataSet.UseVisualStyleBackColor = true;
            this.checkBoxPrintDataSet.Click += new EventHandler(this.CheckBox_Click);
            // 
            // comboBoxDataSetLayout
            // 
            this.comboBoxDataSetLayout.Location = new Point(6, 99);
            this.comboBoxDataSetLayout.Name = "comboBoxDataSetLayout";
            this.comboBoxDataSetLayout.Size = new Size(130, 21);
            this.comboBoxDataSetLayout.TabIndex = 6;
            this.comboBoxDataSetLayout.DropDownStyle = ComboBoxStyle.DropDownList;
            this.comboBoxDataSetLayout.FormattingEnabled = true;
            this.comboBoxDataSetLayout.SelectionChangeCommitted += new EventHandler(this.comboBoxDataSetLayout_SelectionChangeCommitted);
            // 
            // label1
            // 
            this.label1.Location = new Point(145, 46);
            this.label1.Name = "label1";
            this.label1.Size = new Size(90, 21);
            this.label1.TabIndex = 3;
            this.label1.Text = "label1";
            this.label1.TextAlign = ContentAlignment.MiddleLeft;
            // 
            // numericUpDown1
            // 
            this.numericUpDown1.Location = new Point(6, 74);
            this.numericUpDown1.Name = "numericUpDown1";
            this.numericUpDown1.Size = new Size(70, 20);
            this.numericUpDown1.TabIndex = 4;
            this.numericUpDown1.Maximum = new decimal(new int[] { 99999, 0, 0, 0 });
            this.numericUpDown1.Minimum = new decimal(new int[] { 99999, 0, 0, -2147483648 });
            this.numericUpDown1.ValueChanged += new EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDown1.Validating += new CancelEventHandler(this.NumericUpDown_Validating);
            this.numericUpDown1.Enter += new EventHandler(this.NumericUpDown_Enter);
            this.numericUpDown1.KeyDown += new KeyEventHandler(this.NumericUpDown_KeyDown);
            // 
            // buttonPrintDetail
            // 
            this.buttonPrintDetail.Location = new Point(6, 127);
            this.buttonPrintDetail.Name = "buttonPrintDetail";
            this.buttonPrintDetail.Size = new Size(75, 23);
            this.buttonPrintDetail.TabIndex = 8;
            this.buttonPrintDetail.Text = "buttonPrintDetail";
            this.buttonPrintDetail.UseVisualStyleBackColor = true;
            this.buttonPrintDetail.Click += new EventHandler(this.button1_Click);
            // 
            // PropertyDataWindow
            // 
            this.AutoScroll = true;
            this.ClientSize = new Size(316, 600);
            this.Controls.Add(this.tableLayoutPanel);
            this.DockAreas = ((DockAreas)((((DockAreas.Float | DockAreas.DockLeft) | DockAreas.DockRight) | DockAreas.DockTop) | DockAreas.DockBottom));
            this.HideOnClose = true;
            this.MinimumSize = new Size(316, 100);
            this.Name = "PropertyDataWindow";
            this.TabText = "PropertyDataWindow";
            this.Text = "PropertyDataWindow";
            this.Load += new EventHandler(this.PropertyDataWindow_Load);
            this.Enter += new EventHandler(this.PropertyDataWindow_Enter);
            this.DockStateChanged += new EventHandler(this.PropertyDataWindow_DockStateChanged);
            ((ISupportInitialize)(this.numericUpDownSizeWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownSizeHeight)).EndInit();
            ((ISupportInitialize)(this.numericUpDownItemNo)).EndInit();
            ((ISupportInitialize)(this.nupBarWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownBarHeight)).EndInit();
            ((ISupportInitialize)(this.numericUpDownLineWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownLineLength)).EndInit();
            ((ISupportInitialize)(this.nupFontPitch)).EndInit();
            ((ISupportInitialize)(this.numericUpDownFrameWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownFrameCornerRadius)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableVerticalLinePosition)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableHorizontalLinePosition)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableFrameLineWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableVerticalLineWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableHorizontalLineWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownColumnCount)).EndInit();
            ((ISupportInitialize)(this.numericUpDownRowCount)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableCornerRadius)).EndInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeHeight)).EndInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeWidthPercent)).EndInit();
            ((ISupportInitialize)(this.numericUpDownGraphicSizeHeightPercent)).EndInit();
            ((ISupportInitialize)(this.nupCelSize)).EndInit();
            ((ISupportInitialize)(this.numericUpDownAdditionalValue)).EndInit();
            ((ISupportInitialize)(this.numericUpDownFontPitchDateTime)).EndInit();
            ((ISupportInitialize)(this.nupInputLength)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableSizeWidth)).EndInit();
            ((ISupportInitialize)(this.numericUpDownTableSizeHeight)).EndInit();
            ((ISupportInitialize)(this.numericUpDownAdditionalValueAddValueReference)).EndInit();
            ((ISupportInitialize)(this.numericUpDownMaximumSequenceValue)).EndInit();
            ((ISupportInitialize)(this.numericUpDownMinimumSequenceValue)).EndInit();
            ((ISupportInitialize)(this.numericUpDownAddAndSubSequenceValue)).EndInit();
            ((ISupportInitialize)(this.numericUpDown1)).EndInit();
            this.groupBoxPrintOfNumber.ResumeLayout(false);
            this.panelMasterEdit.ResumeLayout(false);
            this.panelContainerMaster.ResumeLayout(false);
            this.panelConditionTable.ResumeLayout(false);
            this.panelRange.ResumeLayout(false);
            this.groupBoxAditionalFunctionSequence.ResumeLayout(false);
            this.panelFontEmbedding.ResumeLayout(false);
            this.groupBoxGraphicSelectInput.ResumeLayout(false);
            this.groupBoxGraphicSelect.ResumeLayout(false);
            this.groupBoxDataGraphicFieldPresetLayout.ResumeLayout(false);
            this.groupBoxDataGraphicField.ResumeLayout(false);
            this.groupBoxAddValueReference.ResumeLayout(false);
            this.groupBoxInputMethodDateTimeAddValueReference.ResumeLayout(false);
            this.groupBoxDataPresetLayout.ResumeLayout(false);
            this.panelPrintHistorySettings.ResumeLayout(false);
            this.panelLayoutDefaultSettings.ResumeLayout(false);
            this.groupBoxTableSize.ResumeLayout(false);
            this.panelLength.ResumeLayout(false);
            this.groupBoxFunctionSequence.ResumeLayout(false);
            this.groupBoxFunctionTable.ResumeLayout(false);
            this.groupBoxSearch.ResumeLayout(false);
            this.groupBoxDateTimeSettings.ResumeLayout(false);
            this.groupBoxDisplayDateTime.ResumeLayout(false);
            this.groupBoxInputMethodDateTime.ResumeLayout(false);
            this.panelItemName.ResumeLayout(false);
            this.panelLayoutEnd.ResumeLayout(false);
            this.panelItemSettings.ResumeLayout(false);
            this.groupBoxDisplay2DBarcode.ResumeLayout(false);
            this.groupBoxDisplay.ResumeLayout(false);
            this.groupBoxGraphicSize.ResumeLayout(false);
            this.groupBoxTable.ResumeLayout(false);
            this.groupBoxFrame.ResumeLayout(false);
            this.groupBoxOthers.ResumeLayout(false);
            this.groupBoxDisplayField.ResumeLayout(false);
            this.groupBoxData.ResumeLayout(false);
            this.groupBoxLine.ResumeLayout(false);
            this.groupBoxDisplayBarcode.ResumeLayout(false);
            this.panelItemNo.ResumeLayout(false);
            this.groupBoxSize.ResumeLayout(false);
            this.groupBoxInputMethod.ResumeLayout(false);
            this.groupBoxDisplayGraphic.ResumeLayout(false);
            this.panelQuantityName.ResumeLayout(false);
            this.groupBoxOutputCommandField.ResumeLayout(false);
            this.groupBoxCategory.ResumeLayout(false);
            this.tableLayoutPanel.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
