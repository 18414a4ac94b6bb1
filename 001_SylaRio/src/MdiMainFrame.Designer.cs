namespace SylaRio {
    
    
    /// <summary>
    /// Windows フォーム デザイナー サポート クラスです。
    /// </summary>
    public partial class MdiMainFrame : System.Windows.Forms.Form, DalleTro.IProgress {
        /// <summary>
        /// デザイナー サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディターで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MdiMainFrame));
            this.menuStripMain = new System.Windows.Forms.MenuStrip();
            this.toolStripMenuItemFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorMenuAddNew1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemMenuAddNewPresetLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewPresetData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewGraphicTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewExChar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemMenuAddNewInternal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOpenProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCloseProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSaveProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSaveProjectAs = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemImportSample = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddFirmware = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProjectSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutDefaultSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemConvertToTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile5 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPreviewTest = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDump = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOutputCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOutputCommandToSdCard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemOutputCommandToUsb = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorFile6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemQuit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEdit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUndo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRedo = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEdit1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEdit2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRotate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlign = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignLeft = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignRight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignCenter = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignEvenHorizontal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorAlign1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAlignTop = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignBottom = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignMiddle = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAlignEvenVertical = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEdit3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGrouping = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemUngroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEditGroup1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemRegroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBringToMostForward = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBringToMostBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBringToForward = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBringToBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorEdit4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemChangeObjectType = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbarStandard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbarAdjustment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbarLayoutView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbarFont = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbarFaceAndAlignment = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolbarLayoutObject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorToolbar1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemToolbarReset = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDataWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemStatusBar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorView1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemSheetRotation = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSheetRotation0 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSheetRotation90 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSheetRotation180 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSheetRotation270 = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCoordinateUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCoordinateUnitMm = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCoordinateUnitDot = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCoordinateUnitInch = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrinterFontUnit = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrinterFontUnitMagnification = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrinterFontUnitPoint = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorView2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGrid = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorView3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemZoomIn = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomOut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomNormal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemZoomAdjust = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInsert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSelect = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorInsert1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemString = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPrice = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemBarcode = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDateTime = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSequence = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFixedGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSwitchingGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLine = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemFrame = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCommand = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorInsert2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemBarcodeWizard = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDefineExternalData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemImportExternalData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorData1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddNewPresetData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDefineDatasetOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorData2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemDefinePresetTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRegisterPresetTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTool = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemConvert = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemChangeAllTaxRate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemChangeAllRealTimePrinting = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTool1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGridSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWindow = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWindowCascade = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWindowTileVertically = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemWindowTileHorizontally = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorWindow1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemShowHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorHelp1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemVersion = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemRemoteSupport = new System.Windows.Forms.ToolStripMenuItem();
            this.statusStrip = new System.Windows.Forms.StatusStrip();
            this.toolStripStatusLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.toolStripProgressBar = new System.Windows.Forms.ToolStripProgressBar();
            this.toolStripStandard = new System.Windows.Forms.ToolStrip();
            this.toolStripDropDownButtonAddNew = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemToolAddNewProject = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorToolAddNew1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemToolAddNewPresetLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewPresetData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewGraphicTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewExChar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemToolAddNewInternal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonSaveProject = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonImportSample = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAddFile = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPreviewTestPrint = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOutputCommand = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOutputCommandToSdCard = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonOutputCommandToUsb = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator22 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonUndo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonRedo = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCopy = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPaste = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator25 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowHelp = new System.Windows.Forms.ToolStripButton();
            this.toolStripLayoutObject = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSelect = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorLayoutObject1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonString = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonPrice = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonBarcode = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDateTime = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSequence = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGraphic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFixedGraphic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonSwitchingGraphic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonLine = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonFrame = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonTable = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonCommand = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparatorLayoutObject2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonBarcodeWizard = new System.Windows.Forms.ToolStripButton();
            this.toolStripFaceAndJustification = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBold = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonItalic = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUnderline = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator12 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonJustifyLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyHorizontalCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyEven = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyVerticalCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonJustifyBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripLayoutView = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomNormal = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomAdjust = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator17 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonGrid = new System.Windows.Forms.ToolStripButton();
            this.toolStripPosition = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelPositionX = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPositionX = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabelPositionXUnit = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator26 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelPositionY = new System.Windows.Forms.ToolStripLabel();
            this.toolStripTextBoxPositionY = new System.Windows.Forms.ToolStripTextBox();
            this.toolStripLabelPositionYUnit = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator27 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAlignLeft = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignRight = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignCenter = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignHorizontalEven = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator13 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAlignTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignBottom = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignMiddle = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonAlignVerticalEven = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator16 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonRotate = new System.Windows.Forms.ToolStripButton();
            this.toolStripPanelTop = new System.Windows.Forms.ToolStripPanel();
            this.toolStripFont = new System.Windows.Forms.ToolStrip();
            this.toolStripComboBoxFont = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelFontHeignt = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxFontHeight = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelFontHeightUnit = new System.Windows.Forms.ToolStripLabel();
            this.toolStripLabelFontWidth = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxFontWidth = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelFontWidthUnit = new System.Windows.Forms.ToolStripLabel();
            this.toolStripPanelBottom = new System.Windows.Forms.ToolStripPanel();
            this.toolStripPanelLeft = new System.Windows.Forms.ToolStripPanel();
            this.toolStripPanelRight = new System.Windows.Forms.ToolStripPanel();
            this.dockPanel = new global::WeifenLuo.WinFormsUI.Docking.DockPanel();
            this.menuStripMain.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.toolStripStandard.SuspendLayout();
            this.toolStripLayoutObject.SuspendLayout();
            this.toolStripFaceAndJustification.SuspendLayout();
            this.toolStripLayoutView.SuspendLayout();
            this.toolStripPosition.SuspendLayout();
            this.toolStripPanelTop.SuspendLayout();
            this.toolStripFont.SuspendLayout();
            this.toolStripPanelBottom.SuspendLayout();
            this.toolStripPanelLeft.SuspendLayout();
            this.SuspendLayout();
            // 
            // menuStripMain
            // 
            resources.ApplyResources(this.menuStripMain, "menuStripMain");
            this.menuStripMain.GripStyle = System.Windows.Forms.ToolStripGripStyle.Visible;
            this.menuStripMain.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFile,
            this.toolStripMenuItemEdit,
            this.toolStripMenuItemView,
            this.toolStripMenuItemInsert,
            this.toolStripMenuItemData,
            this.toolStripMenuItemTool,
            this.toolStripMenuItemWindow,
            this.toolStripMenuItemHelp});
            this.menuStripMain.MdiWindowListItem = this.toolStripMenuItemWindow;
            this.menuStripMain.Name = "menuStripMain";
            // 
            // toolStripMenuItemFile
            // 
            this.toolStripMenuItemFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddNew,
            this.toolStripMenuItemOpenProject,
            this.toolStripMenuItemCloseProject,
            this.toolStripSeparatorFile1,
            this.toolStripMenuItemSaveProject,
            this.toolStripMenuItemSaveProjectAs,
            this.toolStripSeparatorFile2,
            this.toolStripMenuItemImportSample,
            this.toolStripMenuItemAddFile,
            this.toolStripMenuItemAddFirmware,
            this.toolStripSeparatorFile3,
            this.toolStripMenuItemProjectSettings,
            this.toolStripMenuItemLayoutDefaultSettings,
            this.toolStripMenuItemLayoutSettings,
            this.toolStripSeparatorFile4,
            this.toolStripMenuItemConvertToTemplate,
            this.toolStripSeparatorFile5,
            this.toolStripMenuItemPreviewTest,
            this.toolStripMenuItemDump,
            this.toolStripMenuItemOutputCommand,
            this.toolStripMenuItemOutputCommandToSdCard,
            this.toolStripMenuItemOutputCommandToUsb,
            this.toolStripSeparatorFile6,
            this.toolStripMenuItemQuit});
            this.toolStripMenuItemFile.Name = "toolStripMenuItemFile";
            resources.ApplyResources(this.toolStripMenuItemFile, "toolStripMenuItemFile");
            // 
            // toolStripMenuItemAddNew
            // 
            this.toolStripMenuItemAddNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemMenuAddNewProject,
            this.toolStripSeparatorMenuAddNew1,
            this.toolStripMenuItemMenuAddNewPresetLayout,
            this.toolStripMenuItemMenuAddNewGroup,
            this.toolStripMenuItemMenuAddNewFolder,
            this.toolStripMenuItemMenuAddNewTemplate,
            this.toolStripMenuItemMenuAddNewPresetData,
            this.toolStripMenuItemMenuAddNewLayout,
            this.toolStripMenuItemMenuAddNewTable,
            this.toolStripMenuItemMenuAddNewGraphicTable,
            this.toolStripMenuItemMenuAddNewGraphic,
            this.toolStripMenuItemMenuAddNewExChar,
            this.toolStripMenuItemMenuAddNewInternal});
            this.toolStripMenuItemAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNew;
            resources.ApplyResources(this.toolStripMenuItemAddNew, "toolStripMenuItemAddNew");
            this.toolStripMenuItemAddNew.Name = "toolStripMenuItemAddNew";
            // 
            // toolStripMenuItemMenuAddNewProject
            // 
            this.toolStripMenuItemMenuAddNewProject.Image = global::SylaRio.Properties.Resources.MenuCreateNewProject;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewProject, "toolStripMenuItemMenuAddNewProject");
            this.toolStripMenuItemMenuAddNewProject.Name = "toolStripMenuItemMenuAddNewProject";
            this.toolStripMenuItemMenuAddNewProject.Click += new System.EventHandler(this.AddNewProject_Click);
            // 
            // toolStripSeparatorMenuAddNew1
            // 
            this.toolStripSeparatorMenuAddNew1.Name = "toolStripSeparatorMenuAddNew1";
            resources.ApplyResources(this.toolStripSeparatorMenuAddNew1, "toolStripSeparatorMenuAddNew1");
            // 
            // toolStripMenuItemMenuAddNewPresetLayout
            // 
            this.toolStripMenuItemMenuAddNewPresetLayout.Image = global::SylaRio.Properties.Resources.MenuAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewPresetLayout, "toolStripMenuItemMenuAddNewPresetLayout");
            this.toolStripMenuItemMenuAddNewPresetLayout.Name = "toolStripMenuItemMenuAddNewPresetLayout";
            this.toolStripMenuItemMenuAddNewPresetLayout.Click += new System.EventHandler(this.AddNewPresetLayout_Click);
            // 
            // toolStripMenuItemMenuAddNewGroup
            // 
            this.toolStripMenuItemMenuAddNewGroup.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewGroup, "toolStripMenuItemMenuAddNewGroup");
            this.toolStripMenuItemMenuAddNewGroup.Name = "toolStripMenuItemMenuAddNewGroup";
            this.toolStripMenuItemMenuAddNewGroup.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemMenuAddNewFolder
            // 
            this.toolStripMenuItemMenuAddNewFolder.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewFolder, "toolStripMenuItemMenuAddNewFolder");
            this.toolStripMenuItemMenuAddNewFolder.Name = "toolStripMenuItemMenuAddNewFolder";
            this.toolStripMenuItemMenuAddNewFolder.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemMenuAddNewTemplate
            // 
            this.toolStripMenuItemMenuAddNewTemplate.Image = global::SylaRio.Properties.Resources.MenuAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewTemplate, "toolStripMenuItemMenuAddNewTemplate");
            this.toolStripMenuItemMenuAddNewTemplate.Name = "toolStripMenuItemMenuAddNewTemplate";
            this.toolStripMenuItemMenuAddNewTemplate.Click += new System.EventHandler(this.AddNewTemplate_Click);
            // 
            // toolStripMenuItemMenuAddNewPresetData
            // 
            this.toolStripMenuItemMenuAddNewPresetData.Image = global::SylaRio.Properties.Resources.MenuAddNewPreset;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewPresetData, "toolStripMenuItemMenuAddNewPresetData");
            this.toolStripMenuItemMenuAddNewPresetData.Name = "toolStripMenuItemMenuAddNewPresetData";
            this.toolStripMenuItemMenuAddNewPresetData.Click += new System.EventHandler(this.AddNewPresetData_Click);
            // 
            // toolStripMenuItemMenuAddNewLayout
            // 
            this.toolStripMenuItemMenuAddNewLayout.Image = global::SylaRio.Properties.Resources.MenuAddNewLayout;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewLayout, "toolStripMenuItemMenuAddNewLayout");
            this.toolStripMenuItemMenuAddNewLayout.Name = "toolStripMenuItemMenuAddNewLayout";
            this.toolStripMenuItemMenuAddNewLayout.Click += new System.EventHandler(this.AddNewLayout_Click);
            // 
            // toolStripMenuItemMenuAddNewTable
            // 
            this.toolStripMenuItemMenuAddNewTable.Image = global::SylaRio.Properties.Resources.MenuAddNewTable;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewTable, "toolStripMenuItemMenuAddNewTable");
            this.toolStripMenuItemMenuAddNewTable.Name = "toolStripMenuItemMenuAddNewTable";
            this.toolStripMenuItemMenuAddNewTable.Click += new System.EventHandler(this.AddNewTable_Click);
            // 
            // toolStripMenuItemMenuAddNewGraphicTable
            // 
            this.toolStripMenuItemMenuAddNewGraphicTable.Image = global::SylaRio.Properties.Resources.MenuAddNewGraphicTable;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewGraphicTable, "toolStripMenuItemMenuAddNewGraphicTable");
            this.toolStripMenuItemMenuAddNewGraphicTable.Name = "toolStripMenuItemMenuAddNewGraphicTable";
            this.toolStripMenuItemMenuAddNewGraphicTable.Click += new System.EventHandler(this.AddNewGraphicTable_Click);
            // 
            // toolStripMenuItemMenuAddNewGraphic
            // 
            this.toolStripMenuItemMenuAddNewGraphic.Image = global::SylaRio.Properties.Resources.MenuAddNewGraphic;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewGraphic, "toolStripMenuItemMenuAddNewGraphic");
            this.toolStripMenuItemMenuAddNewGraphic.Name = "toolStripMenuItemMenuAddNewGraphic";
            this.toolStripMenuItemMenuAddNewGraphic.Click += new System.EventHandler(this.AddNewGraphic_Click);
            // 
            // toolStripMenuItemMenuAddNewExChar
            // 
            this.toolStripMenuItemMenuAddNewExChar.Image = global::SylaRio.Properties.Resources.MenuAddNewExChar;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewExChar, "toolStripMenuItemMenuAddNewExChar");
            this.toolStripMenuItemMenuAddNewExChar.Name = "toolStripMenuItemMenuAddNewExChar";
            this.toolStripMenuItemMenuAddNewExChar.Click += new System.EventHandler(this.AddNewExChar_Click);
            // 
            // toolStripMenuItemMenuAddNewInternal
            // 
            this.toolStripMenuItemMenuAddNewInternal.Image = global::SylaRio.Properties.Resources.MenuAddNewInternal;
            resources.ApplyResources(this.toolStripMenuItemMenuAddNewInternal, "toolStripMenuItemMenuAddNewInternal");
            this.toolStripMenuItemMenuAddNewInternal.Name = "toolStripMenuItemMenuAddNewInternal";
            this.toolStripMenuItemMenuAddNewInternal.Click += new System.EventHandler(this.AddNewInternal_Click);
            // 
            // toolStripMenuItemOpenProject
            // 
            this.toolStripMenuItemOpenProject.Name = "toolStripMenuItemOpenProject";
            resources.ApplyResources(this.toolStripMenuItemOpenProject, "toolStripMenuItemOpenProject");
            this.toolStripMenuItemOpenProject.Click += new System.EventHandler(this.OpenProject_Click);
            // 
            // toolStripMenuItemCloseProject
            // 
            this.toolStripMenuItemCloseProject.Name = "toolStripMenuItemCloseProject";
            resources.ApplyResources(this.toolStripMenuItemCloseProject, "toolStripMenuItemCloseProject");
            this.toolStripMenuItemCloseProject.Click += new System.EventHandler(this.CloseProject_Click);
            // 
            // toolStripSeparatorFile1
            // 
            this.toolStripSeparatorFile1.Name = "toolStripSeparatorFile1";
            resources.ApplyResources(this.toolStripSeparatorFile1, "toolStripSeparatorFile1");
            // 
            // toolStripMenuItemSaveProject
            // 
            this.toolStripMenuItemSaveProject.Image = global::SylaRio.Properties.Resources.MenuSaveProject;
            resources.ApplyResources(this.toolStripMenuItemSaveProject, "toolStripMenuItemSaveProject");
            this.toolStripMenuItemSaveProject.Name = "toolStripMenuItemSaveProject";
            this.toolStripMenuItemSaveProject.Click += new System.EventHandler(this.SaveProject_Click);
            // 
            // toolStripMenuItemSaveProjectAs
            // 
            this.toolStripMenuItemSaveProjectAs.Name = "toolStripMenuItemSaveProjectAs";
            resources.ApplyResources(this.toolStripMenuItemSaveProjectAs, "toolStripMenuItemSaveProjectAs");
            this.toolStripMenuItemSaveProjectAs.Click += new System.EventHandler(this.SaveProjectAs_Click);
            // 
            // toolStripSeparatorFile2
            // 
            this.toolStripSeparatorFile2.Name = "toolStripSeparatorFile2";
            resources.ApplyResources(this.toolStripSeparatorFile2, "toolStripSeparatorFile2");
            // 
            // toolStripMenuItemImportSample
            // 
            this.toolStripMenuItemImportSample.Image = global::SylaRio.Properties.Resources.MenuImportSample;
            resources.ApplyResources(this.toolStripMenuItemImportSample, "toolStripMenuItemImportSample");
            this.toolStripMenuItemImportSample.Name = "toolStripMenuItemImportSample";
            this.toolStripMenuItemImportSample.Click += new System.EventHandler(this.ImportSample_Click);
            // 
            // toolStripMenuItemAddFile
            // 
            this.toolStripMenuItemAddFile.Image = global::SylaRio.Properties.Resources.MenuAddFile;
            resources.ApplyResources(this.toolStripMenuItemAddFile, "toolStripMenuItemAddFile");
            this.toolStripMenuItemAddFile.Name = "toolStripMenuItemAddFile";
            this.toolStripMenuItemAddFile.Click += new System.EventHandler(this.AddFile_Click);
            // 
            // toolStripMenuItemAddFirmware
            // 
            this.toolStripMenuItemAddFirmware.Name = "toolStripMenuItemAddFirmware";
            resources.ApplyResources(this.toolStripMenuItemAddFirmware, "toolStripMenuItemAddFirmware");
            this.toolStripMenuItemAddFirmware.Click += new System.EventHandler(this.AddFirmware_Click);
            // 
            // toolStripSeparatorFile3
            // 
            this.toolStripSeparatorFile3.Name = "toolStripSeparatorFile3";
            resources.ApplyResources(this.toolStripSeparatorFile3, "toolStripSeparatorFile3");
            // 
            // toolStripMenuItemProjectSettings
            // 
            this.toolStripMenuItemProjectSettings.Name = "toolStripMenuItemProjectSettings";
            resources.ApplyResources(this.toolStripMenuItemProjectSettings, "toolStripMenuItemProjectSettings");
            this.toolStripMenuItemProjectSettings.Click += new System.EventHandler(this.ProjectSettings_Click);
            // 
            // toolStripMenuItemLayoutDefaultSettings
            // 
            this.toolStripMenuItemLayoutDefaultSettings.Name = "toolStripMenuItemLayoutDefaultSettings";
            resources.ApplyResources(this.toolStripMenuItemLayoutDefaultSettings, "toolStripMenuItemLayoutDefaultSettings");
            this.toolStripMenuItemLayoutDefaultSettings.Click += new System.EventHandler(this.LayoutDefaultSettings_Click);
            // 
            // toolStripMenuItemLayoutSettings
            // 
            this.toolStripMenuItemLayoutSettings.Name = "toolStripMenuItemLayoutSettings";
            resources.ApplyResources(this.toolStripMenuItemLayoutSettings, "toolStripMenuItemLayoutSettings");
            this.toolStripMenuItemLayoutSettings.Click += new System.EventHandler(this.LayoutSettings_Click);
            // 
            // toolStripSeparatorFile4
            // 
            this.toolStripSeparatorFile4.Name = "toolStripSeparatorFile4";
            resources.ApplyResources(this.toolStripSeparatorFile4, "toolStripSeparatorFile4");
            // 
            // toolStripMenuItemConvertToTemplate
            // 
            this.toolStripMenuItemConvertToTemplate.Name = "toolStripMenuItemConvertToTemplate";
            resources.ApplyResources(this.toolStripMenuItemConvertToTemplate, "toolStripMenuItemConvertToTemplate");
            this.toolStripMenuItemConvertToTemplate.Click += new System.EventHandler(this.ConvertToTemplate_Click);
            // 
            // toolStripSeparatorFile5
            // 
            this.toolStripSeparatorFile5.Name = "toolStripSeparatorFile5";
            resources.ApplyResources(this.toolStripSeparatorFile5, "toolStripSeparatorFile5");
            // 
            // toolStripMenuItemPreviewTest
            // 
            this.toolStripMenuItemPreviewTest.Image = global::SylaRio.Properties.Resources.MenuPrevieweTestPrint;
            resources.ApplyResources(this.toolStripMenuItemPreviewTest, "toolStripMenuItemPreviewTest");
            this.toolStripMenuItemPreviewTest.Name = "toolStripMenuItemPreviewTest";
            this.toolStripMenuItemPreviewTest.Click += new System.EventHandler(this.PreviewTest_Click);
            // 
            // toolStripMenuItemDump
            // 
            this.toolStripMenuItemDump.Name = "toolStripMenuItemDump";
            resources.ApplyResources(this.toolStripMenuItemDump, "toolStripMenuItemDump");
            this.toolStripMenuItemDump.Click += new System.EventHandler(this.Dump_Click);
            // 
            // toolStripMenuItemOutputCommand
            // 
            this.toolStripMenuItemOutputCommand.Image = global::SylaRio.Properties.Resources.MenuUsbDownload;
            resources.ApplyResources(this.toolStripMenuItemOutputCommand, "toolStripMenuItemOutputCommand");
            this.toolStripMenuItemOutputCommand.Name = "toolStripMenuItemOutputCommand";
            this.toolStripMenuItemOutputCommand.Click += new System.EventHandler(this.OutputCommand_Click);
            // 
            // toolStripMenuItemOutputCommandToSdCard
            // 
            this.toolStripMenuItemOutputCommandToSdCard.Image = global::SylaRio.Properties.Resources.MenuSDCardOutput;
            resources.ApplyResources(this.toolStripMenuItemOutputCommandToSdCard, "toolStripMenuItemOutputCommandToSdCard");
            this.toolStripMenuItemOutputCommandToSdCard.Name = "toolStripMenuItemOutputCommandToSdCard";
            this.toolStripMenuItemOutputCommandToSdCard.Click += new System.EventHandler(this.OutputCommandToSdCard_Click);
            // 
            // toolStripMenuItemOutputCommandToUsb
            // 
            this.toolStripMenuItemOutputCommandToUsb.Image = global::SylaRio.Properties.Resources.MenuUsbDownload;
            resources.ApplyResources(this.toolStripMenuItemOutputCommandToUsb, "toolStripMenuItemOutputCommandToUsb");
            this.toolStripMenuItemOutputCommandToUsb.Name = "toolStripMenuItemOutputCommandToUsb";
            this.toolStripMenuItemOutputCommandToUsb.Click += new System.EventHandler(this.OutputCommandToUsb_Click);
            // 
            // toolStripSeparatorFile6
            // 
            this.toolStripSeparatorFile6.Name = "toolStripSeparatorFile6";
            resources.ApplyResources(this.toolStripSeparatorFile6, "toolStripSeparatorFile6");
            // 
            // toolStripMenuItemQuit
            // 
            this.toolStripMenuItemQuit.Name = "toolStripMenuItemQuit";
            resources.ApplyResources(this.toolStripMenuItemQuit, "toolStripMenuItemQuit");
            this.toolStripMenuItemQuit.Click += new System.EventHandler(this.Quit_Click);
            // 
            // toolStripMenuItemEdit
            // 
            this.toolStripMenuItemEdit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemUndo,
            this.toolStripMenuItemRedo,
            this.toolStripSeparatorEdit1,
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripMenuItemDelete,
            this.toolStripSeparatorEdit2,
            this.toolStripMenuItemRotate,
            this.toolStripMenuItemAlign,
            this.toolStripSeparatorEdit3,
            this.toolStripMenuItemGrouping,
            this.toolStripMenuItemBringToMostForward,
            this.toolStripMenuItemBringToMostBack,
            this.toolStripMenuItemBringToForward,
            this.toolStripMenuItemBringToBack,
            this.toolStripSeparatorEdit4,
            this.toolStripMenuItemChangeObjectType});
            this.toolStripMenuItemEdit.Name = "toolStripMenuItemEdit";
            resources.ApplyResources(this.toolStripMenuItemEdit, "toolStripMenuItemEdit");
            // 
            // toolStripMenuItemUndo
            // 
            this.toolStripMenuItemUndo.Image = global::SylaRio.Properties.Resources.MenuUndo;
            resources.ApplyResources(this.toolStripMenuItemUndo, "toolStripMenuItemUndo");
            this.toolStripMenuItemUndo.Name = "toolStripMenuItemUndo";
            this.toolStripMenuItemUndo.Click += new System.EventHandler(this.Undo_Click);
            // 
            // toolStripMenuItemRedo
            // 
            this.toolStripMenuItemRedo.Image = global::SylaRio.Properties.Resources.MenuRedo;
            resources.ApplyResources(this.toolStripMenuItemRedo, "toolStripMenuItemRedo");
            this.toolStripMenuItemRedo.Name = "toolStripMenuItemRedo";
            this.toolStripMenuItemRedo.Click += new System.EventHandler(this.Redo_Click);
            // 
            // toolStripSeparatorEdit1
            // 
            this.toolStripSeparatorEdit1.Name = "toolStripSeparatorEdit1";
            resources.ApplyResources(this.toolStripSeparatorEdit1, "toolStripSeparatorEdit1");
            // 
            // toolStripMenuItemCut
            // 
            this.toolStripMenuItemCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
            this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
            this.toolStripMenuItemCut.ShortcutKeyDisplayString = SylaRio.Language.Strings.EmptyString;
            this.toolStripMenuItemCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            this.toolStripMenuItemCopy.ShortcutKeyDisplayString = SylaRio.Language.Strings.EmptyString;
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            this.toolStripMenuItemPaste.ShortcutKeyDisplayString = SylaRio.Language.Strings.EmptyString;
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            this.toolStripMenuItemDelete.ShortcutKeyDisplayString = SylaRio.Language.Strings.EmptyString;
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripSeparatorEdit2
            // 
            this.toolStripSeparatorEdit2.Name = "toolStripSeparatorEdit2";
            resources.ApplyResources(this.toolStripSeparatorEdit2, "toolStripSeparatorEdit2");
            // 
            // toolStripMenuItemRotate
            // 
            this.toolStripMenuItemRotate.Image = global::SylaRio.Properties.Resources.MenuRotate;
            resources.ApplyResources(this.toolStripMenuItemRotate, "toolStripMenuItemRotate");
            this.toolStripMenuItemRotate.Name = "toolStripMenuItemRotate";
            this.toolStripMenuItemRotate.Click += new System.EventHandler(this.Rotate_Click);
            // 
            // toolStripMenuItemAlign
            // 
            this.toolStripMenuItemAlign.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAlignLeft,
            this.toolStripMenuItemAlignRight,
            this.toolStripMenuItemAlignCenter,
            this.toolStripMenuItemAlignEvenHorizontal,
            this.toolStripSeparatorAlign1,
            this.toolStripMenuItemAlignTop,
            this.toolStripMenuItemAlignBottom,
            this.toolStripMenuItemAlignMiddle,
            this.toolStripMenuItemAlignEvenVertical});
            this.toolStripMenuItemAlign.Name = "toolStripMenuItemAlign";
            resources.ApplyResources(this.toolStripMenuItemAlign, "toolStripMenuItemAlign");
            // 
            // toolStripMenuItemAlignLeft
            // 
            this.toolStripMenuItemAlignLeft.Image = global::SylaRio.Properties.Resources.MenuLocateLeft;
            resources.ApplyResources(this.toolStripMenuItemAlignLeft, "toolStripMenuItemAlignLeft");
            this.toolStripMenuItemAlignLeft.Name = "toolStripMenuItemAlignLeft";
            this.toolStripMenuItemAlignLeft.Click += new System.EventHandler(this.AlignLeft_Click);
            // 
            // toolStripMenuItemAlignRight
            // 
            this.toolStripMenuItemAlignRight.Image = global::SylaRio.Properties.Resources.MenuLocateRight;
            resources.ApplyResources(this.toolStripMenuItemAlignRight, "toolStripMenuItemAlignRight");
            this.toolStripMenuItemAlignRight.Name = "toolStripMenuItemAlignRight";
            this.toolStripMenuItemAlignRight.Click += new System.EventHandler(this.AlignRight_Click);
            // 
            // toolStripMenuItemAlignCenter
            // 
            this.toolStripMenuItemAlignCenter.Image = global::SylaRio.Properties.Resources.MenuLocateCenter;
            resources.ApplyResources(this.toolStripMenuItemAlignCenter, "toolStripMenuItemAlignCenter");
            this.toolStripMenuItemAlignCenter.Name = "toolStripMenuItemAlignCenter";
            this.toolStripMenuItemAlignCenter.Click += new System.EventHandler(this.AlignCenter_Click);
            // 
            // toolStripMenuItemAlignEvenHorizontal
            // 
            this.toolStripMenuItemAlignEvenHorizontal.Image = global::SylaRio.Properties.Resources.MenuLocateHEven;
            resources.ApplyResources(this.toolStripMenuItemAlignEvenHorizontal, "toolStripMenuItemAlignEvenHorizontal");
            this.toolStripMenuItemAlignEvenHorizontal.Name = "toolStripMenuItemAlignEvenHorizontal";
            this.toolStripMenuItemAlignEvenHorizontal.Click += new System.EventHandler(this.AlignHorizontalEven_Click);
            // 
            // toolStripSeparatorAlign1
            // 
            this.toolStripSeparatorAlign1.Name = "toolStripSeparatorAlign1";
            resources.ApplyResources(this.toolStripSeparatorAlign1, "toolStripSeparatorAlign1");
            // 
            // toolStripMenuItemAlignTop
            // 
            this.toolStripMenuItemAlignTop.Image = global::SylaRio.Properties.Resources.MenuLocateTop;
            resources.ApplyResources(this.toolStripMenuItemAlignTop, "toolStripMenuItemAlignTop");
            this.toolStripMenuItemAlignTop.Name = "toolStripMenuItemAlignTop";
            this.toolStripMenuItemAlignTop.Click += new System.EventHandler(this.AlignTop_Click);
            // 
            // toolStripMenuItemAlignBottom
            // 
            this.toolStripMenuItemAlignBottom.Image = global::SylaRio.Properties.Resources.MenuLocateBottom;
            resources.ApplyResources(this.toolStripMenuItemAlignBottom, "toolStripMenuItemAlignBottom");
            this.toolStripMenuItemAlignBottom.Name = "toolStripMenuItemAlignBottom";
            this.toolStripMenuItemAlignBottom.Click += new System.EventHandler(this.AlignBottom_Click);
            // 
            // toolStripMenuItemAlignMiddle
            // 
            this.toolStripMenuItemAlignMiddle.Image = global::SylaRio.Properties.Resources.MenuLocateMiddle;
            resources.ApplyResources(this.toolStripMenuItemAlignMiddle, "toolStripMenuItemAlignMiddle");
            this.toolStripMenuItemAlignMiddle.Name = "toolStripMenuItemAlignMiddle";
            this.toolStripMenuItemAlignMiddle.Click += new System.EventHandler(this.AlignMiddle_Click);
            // 
            // toolStripMenuItemAlignEvenVertical
            // 
            this.toolStripMenuItemAlignEvenVertical.Image = global::SylaRio.Properties.Resources.MenuLocateVEven;
            resources.ApplyResources(this.toolStripMenuItemAlignEvenVertical, "toolStripMenuItemAlignEvenVertical");
            this.toolStripMenuItemAlignEvenVertical.Name = "toolStripMenuItemAlignEvenVertical";
            this.toolStripMenuItemAlignEvenVertical.Click += new System.EventHandler(this.AlignVerticalEven_Click);
            // 
            // toolStripSeparatorEdit3
            // 
            this.toolStripSeparatorEdit3.Name = "toolStripSeparatorEdit3";
            resources.ApplyResources(this.toolStripSeparatorEdit3, "toolStripSeparatorEdit3");
            // 
            // toolStripMenuItemGrouping
            // 
            this.toolStripMenuItemGrouping.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemGroup,
            this.toolStripMenuItemUngroup,
            this.toolStripSeparatorEditGroup1,
            this.toolStripMenuItemRegroup});
            this.toolStripMenuItemGrouping.Name = "toolStripMenuItemGrouping";
            resources.ApplyResources(this.toolStripMenuItemGrouping, "toolStripMenuItemGrouping");
            // 
            // toolStripMenuItemGroup
            // 
            this.toolStripMenuItemGroup.Name = "toolStripMenuItemGroup";
            resources.ApplyResources(this.toolStripMenuItemGroup, "toolStripMenuItemGroup");
            this.toolStripMenuItemGroup.Click += new System.EventHandler(this.Group_Click);
            // 
            // toolStripMenuItemUngroup
            // 
            this.toolStripMenuItemUngroup.Name = "toolStripMenuItemUngroup";
            resources.ApplyResources(this.toolStripMenuItemUngroup, "toolStripMenuItemUngroup");
            this.toolStripMenuItemUngroup.Click += new System.EventHandler(this.Ungroup_Click);
            // 
            // toolStripSeparatorEditGroup1
            // 
            this.toolStripSeparatorEditGroup1.Name = "toolStripSeparatorEditGroup1";
            resources.ApplyResources(this.toolStripSeparatorEditGroup1, "toolStripSeparatorEditGroup1");
            // 
            // toolStripMenuItemRegroup
            // 
            this.toolStripMenuItemRegroup.Name = "toolStripMenuItemRegroup";
            resources.ApplyResources(this.toolStripMenuItemRegroup, "toolStripMenuItemRegroup");
            this.toolStripMenuItemRegroup.Click += new System.EventHandler(this.Regroup_Click);
            // 
            // toolStripMenuItemBringToMostForward
            // 
            this.toolStripMenuItemBringToMostForward.Name = "toolStripMenuItemBringToMostForward";
            resources.ApplyResources(this.toolStripMenuItemBringToMostForward, "toolStripMenuItemBringToMostForward");
            this.toolStripMenuItemBringToMostForward.Click += new System.EventHandler(this.BringToMostForward_Click);
            // 
            // toolStripMenuItemBringToMostBack
            // 
            this.toolStripMenuItemBringToMostBack.Name = "toolStripMenuItemBringToMostBack";
            resources.ApplyResources(this.toolStripMenuItemBringToMostBack, "toolStripMenuItemBringToMostBack");
            this.toolStripMenuItemBringToMostBack.Click += new System.EventHandler(this.BringToMostBack_Click);
            // 
            // toolStripMenuItemBringToForward
            // 
            this.toolStripMenuItemBringToForward.Name = "toolStripMenuItemBringToForward";
            resources.ApplyResources(this.toolStripMenuItemBringToForward, "toolStripMenuItemBringToForward");
            this.toolStripMenuItemBringToForward.Click += new System.EventHandler(this.BringToForward_Click);
            // 
            // toolStripMenuItemBringToBack
            // 
            this.toolStripMenuItemBringToBack.Name = "toolStripMenuItemBringToBack";
            resources.ApplyResources(this.toolStripMenuItemBringToBack, "toolStripMenuItemBringToBack");
            this.toolStripMenuItemBringToBack.Click += new System.EventHandler(this.BringToBack_Click);
            // 
            // toolStripSeparatorEdit4
            // 
            this.toolStripSeparatorEdit4.Name = "toolStripSeparatorEdit4";
            resources.ApplyResources(this.toolStripSeparatorEdit4, "toolStripSeparatorEdit4");
            // 
            // toolStripMenuItemChangeObjectType
            // 
            this.toolStripMenuItemChangeObjectType.Name = "toolStripMenuItemChangeObjectType";
            resources.ApplyResources(this.toolStripMenuItemChangeObjectType, "toolStripMenuItemChangeObjectType");
            this.toolStripMenuItemChangeObjectType.Click += new System.EventHandler(this.ChangeObjectType_Click);
            // 
            // toolStripMenuItemView
            // 
            this.toolStripMenuItemView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemToolBar,
            this.toolStripMenuItemProjectWindow,
            this.toolStripMenuItemDataWindow,
            this.toolStripMenuItemStatusBar,
            this.toolStripSeparatorView1,
            this.toolStripMenuItemSheetRotation,
            this.toolStripMenuItemCoordinateUnit,
            this.toolStripMenuItemPrinterFontUnit,
            this.toolStripSeparatorView2,
            this.toolStripMenuItemGrid,
            this.toolStripSeparatorView3,
            this.toolStripMenuItemZoomIn,
            this.toolStripMenuItemZoomOut,
            this.toolStripMenuItemZoomNormal,
            this.toolStripMenuItemZoomAdjust});
            this.toolStripMenuItemView.Name = "toolStripMenuItemView";
            resources.ApplyResources(this.toolStripMenuItemView, "toolStripMenuItemView");
            // 
            // toolStripMenuItemToolBar
            // 
            this.toolStripMenuItemToolBar.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemToolbarStandard,
            this.toolStripMenuItemToolbarAdjustment,
            this.toolStripMenuItemToolbarLayoutView,
            this.toolStripMenuItemToolbarFont,
            this.toolStripMenuItemToolbarFaceAndAlignment,
            this.toolStripMenuItemToolbarLayoutObject,
            this.toolStripSeparatorToolbar1,
            this.toolStripMenuItemToolbarReset});
            this.toolStripMenuItemToolBar.Name = "toolStripMenuItemToolBar";
            resources.ApplyResources(this.toolStripMenuItemToolBar, "toolStripMenuItemToolBar");
            // 
            // toolStripMenuItemToolbarStandard
            // 
            this.toolStripMenuItemToolbarStandard.CheckOnClick = true;
            this.toolStripMenuItemToolbarStandard.Name = "toolStripMenuItemToolbarStandard";
            resources.ApplyResources(this.toolStripMenuItemToolbarStandard, "toolStripMenuItemToolbarStandard");
            this.toolStripMenuItemToolbarStandard.Click += new System.EventHandler(this.ToolbarStandard_Click);
            // 
            // toolStripMenuItemToolbarAdjustment
            // 
            this.toolStripMenuItemToolbarAdjustment.CheckOnClick = true;
            this.toolStripMenuItemToolbarAdjustment.Name = "toolStripMenuItemToolbarAdjustment";
            resources.ApplyResources(this.toolStripMenuItemToolbarAdjustment, "toolStripMenuItemToolbarAdjustment");
            this.toolStripMenuItemToolbarAdjustment.Click += new System.EventHandler(this.ToolbarAdjustment_Click);
            // 
            // toolStripMenuItemToolbarLayoutView
            // 
            this.toolStripMenuItemToolbarLayoutView.CheckOnClick = true;
            this.toolStripMenuItemToolbarLayoutView.Name = "toolStripMenuItemToolbarLayoutView";
            resources.ApplyResources(this.toolStripMenuItemToolbarLayoutView, "toolStripMenuItemToolbarLayoutView");
            this.toolStripMenuItemToolbarLayoutView.Click += new System.EventHandler(this.ToolbarLayoutView_Click);
            // 
            // toolStripMenuItemToolbarFont
            // 
            this.toolStripMenuItemToolbarFont.CheckOnClick = true;
            this.toolStripMenuItemToolbarFont.Name = "toolStripMenuItemToolbarFont";
            resources.ApplyResources(this.toolStripMenuItemToolbarFont, "toolStripMenuItemToolbarFont");
            this.toolStripMenuItemToolbarFont.Click += new System.EventHandler(this.ToolbarFont_Click);
            // 
            // toolStripMenuItemToolbarFaceAndAlignment
            // 
            this.toolStripMenuItemToolbarFaceAndAlignment.CheckOnClick = true;
            this.toolStripMenuItemToolbarFaceAndAlignment.Name = "toolStripMenuItemToolbarFaceAndAlignment";
            resources.ApplyResources(this.toolStripMenuItemToolbarFaceAndAlignment, "toolStripMenuItemToolbarFaceAndAlignment");
            this.toolStripMenuItemToolbarFaceAndAlignment.Click += new System.EventHandler(this.ToolbarFaceAndAlignment_Click);
            // 
            // toolStripMenuItemToolbarLayoutObject
            // 
            this.toolStripMenuItemToolbarLayoutObject.CheckOnClick = true;
            this.toolStripMenuItemToolbarLayoutObject.Name = "toolStripMenuItemToolbarLayoutObject";
            resources.ApplyResources(this.toolStripMenuItemToolbarLayoutObject, "toolStripMenuItemToolbarLayoutObject");
            this.toolStripMenuItemToolbarLayoutObject.Click += new System.EventHandler(this.ToolbarLayoutObject_Click);
            // 
            // toolStripSeparatorToolbar1
            // 
            this.toolStripSeparatorToolbar1.Name = "toolStripSeparatorToolbar1";
            resources.ApplyResources(this.toolStripSeparatorToolbar1, "toolStripSeparatorToolbar1");
            // 
            // toolStripMenuItemToolbarReset
            // 
            this.toolStripMenuItemToolbarReset.Name = "toolStripMenuItemToolbarReset";
            resources.ApplyResources(this.toolStripMenuItemToolbarReset, "toolStripMenuItemToolbarReset");
            this.toolStripMenuItemToolbarReset.Click += new System.EventHandler(this.ToolbarReset_Click);
            // 
            // toolStripMenuItemProjectWindow
            // 
            this.toolStripMenuItemProjectWindow.Checked = true;
            this.toolStripMenuItemProjectWindow.CheckOnClick = true;
            this.toolStripMenuItemProjectWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemProjectWindow.Name = "toolStripMenuItemProjectWindow";
            resources.ApplyResources(this.toolStripMenuItemProjectWindow, "toolStripMenuItemProjectWindow");
            this.toolStripMenuItemProjectWindow.Click += new System.EventHandler(this.ProjectWindow_Click);
            // 
            // toolStripMenuItemDataWindow
            // 
            this.toolStripMenuItemDataWindow.Checked = true;
            this.toolStripMenuItemDataWindow.CheckOnClick = true;
            this.toolStripMenuItemDataWindow.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemDataWindow.Name = "toolStripMenuItemDataWindow";
            resources.ApplyResources(this.toolStripMenuItemDataWindow, "toolStripMenuItemDataWindow");
            this.toolStripMenuItemDataWindow.Click += new System.EventHandler(this.PropertyData_Click);
            // 
            // toolStripMenuItemStatusBar
            // 
            this.toolStripMenuItemStatusBar.Checked = true;
            this.toolStripMenuItemStatusBar.CheckOnClick = true;
            this.toolStripMenuItemStatusBar.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripMenuItemStatusBar.Name = "toolStripMenuItemStatusBar";
            resources.ApplyResources(this.toolStripMenuItemStatusBar, "toolStripMenuItemStatusBar");
            this.toolStripMenuItemStatusBar.Click += new System.EventHandler(this.StatusBar_Click);
            // 
            // toolStripSeparatorView1
            // 
            this.toolStripSeparatorView1.Name = "toolStripSeparatorView1";
            resources.ApplyResources(this.toolStripSeparatorView1, "toolStripSeparatorView1");
            // 
            // toolStripMenuItemSheetRotation
            // 
            this.toolStripMenuItemSheetRotation.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSheetRotation0,
            this.toolStripMenuItemSheetRotation90,
            this.toolStripMenuItemSheetRotation180,
            this.toolStripMenuItemSheetRotation270});
            this.toolStripMenuItemSheetRotation.Name = "toolStripMenuItemSheetRotation";
            resources.ApplyResources(this.toolStripMenuItemSheetRotation, "toolStripMenuItemSheetRotation");
            // 
            // toolStripMenuItemSheetRotation0
            // 
            this.toolStripMenuItemSheetRotation0.Image = global::SylaRio.Properties.Resources.MenuSheetRotation0;
            this.toolStripMenuItemSheetRotation0.Name = "toolStripMenuItemSheetRotation0";
            resources.ApplyResources(this.toolStripMenuItemSheetRotation0, "toolStripMenuItemSheetRotation0");
            this.toolStripMenuItemSheetRotation0.Click += new System.EventHandler(this.SheetRotation0_Click);
            // 
            // toolStripMenuItemSheetRotation90
            // 
            this.toolStripMenuItemSheetRotation90.Image = global::SylaRio.Properties.Resources.MenuSheetRotation90;
            this.toolStripMenuItemSheetRotation90.Name = "toolStripMenuItemSheetRotation90";
            resources.ApplyResources(this.toolStripMenuItemSheetRotation90, "toolStripMenuItemSheetRotation90");
            this.toolStripMenuItemSheetRotation90.Click += new System.EventHandler(this.SheetRotation90_Click);
            // 
            // toolStripMenuItemSheetRotation180
            // 
            this.toolStripMenuItemSheetRotation180.Image = global::SylaRio.Properties.Resources.MenuSheetRotation180;
            this.toolStripMenuItemSheetRotation180.Name = "toolStripMenuItemSheetRotation180";
            resources.ApplyResources(this.toolStripMenuItemSheetRotation180, "toolStripMenuItemSheetRotation180");
            this.toolStripMenuItemSheetRotation180.Click += new System.EventHandler(this.SheetRotation180_Click);
            // 
            // toolStripMenuItemSheetRotation270
            // 
            this.toolStripMenuItemSheetRotation270.Image = global::SylaRio.Properties.Resources.MenuSheetRotation270;
            this.toolStripMenuItemSheetRotation270.Name = "toolStripMenuItemSheetRotation270";
            resources.ApplyResources(this.toolStripMenuItemSheetRotation270, "toolStripMenuItemSheetRotation270");
            this.toolStripMenuItemSheetRotation270.Click += new System.EventHandler(this.SheetRotation270_Click);
            // 
            // toolStripMenuItemCoordinateUnit
            // 
            this.toolStripMenuItemCoordinateUnit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCoordinateUnitMm,
            this.toolStripMenuItemCoordinateUnitDot,
            this.toolStripMenuItemCoordinateUnitInch});
            this.toolStripMenuItemCoordinateUnit.Name = "toolStripMenuItemCoordinateUnit";
            resources.ApplyResources(this.toolStripMenuItemCoordinateUnit, "toolStripMenuItemCoordinateUnit");
            // 
            // toolStripMenuItemCoordinateUnitMm
            // 
            this.toolStripMenuItemCoordinateUnitMm.Name = "toolStripMenuItemCoordinateUnitMm";
            resources.ApplyResources(this.toolStripMenuItemCoordinateUnitMm, "toolStripMenuItemCoordinateUnitMm");
            this.toolStripMenuItemCoordinateUnitMm.Click += new System.EventHandler(this.CoordinateUnitMm_Click);
            // 
            // toolStripMenuItemCoordinateUnitDot
            // 
            this.toolStripMenuItemCoordinateUnitDot.Name = "toolStripMenuItemCoordinateUnitDot";
            resources.ApplyResources(this.toolStripMenuItemCoordinateUnitDot, "toolStripMenuItemCoordinateUnitDot");
            this.toolStripMenuItemCoordinateUnitDot.Click += new System.EventHandler(this.CoordinateUnitDot_Click);
            // 
            // toolStripMenuItemCoordinateUnitInch
            // 
            this.toolStripMenuItemCoordinateUnitInch.Name = "toolStripMenuItemCoordinateUnitInch";
            resources.ApplyResources(this.toolStripMenuItemCoordinateUnitInch, "toolStripMenuItemCoordinateUnitInch");
            this.toolStripMenuItemCoordinateUnitInch.Click += new System.EventHandler(this.CoordinateUnitInch_Click);
            // 
            // toolStripMenuItemPrinterFontUnit
            // 
            this.toolStripMenuItemPrinterFontUnit.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPrinterFontUnitMagnification,
            this.toolStripMenuItemPrinterFontUnitPoint});
            this.toolStripMenuItemPrinterFontUnit.Name = "toolStripMenuItemPrinterFontUnit";
            resources.ApplyResources(this.toolStripMenuItemPrinterFontUnit, "toolStripMenuItemPrinterFontUnit");
            // 
            // toolStripMenuItemPrinterFontUnitMagnification
            // 
            this.toolStripMenuItemPrinterFontUnitMagnification.Name = "toolStripMenuItemPrinterFontUnitMagnification";
            resources.ApplyResources(this.toolStripMenuItemPrinterFontUnitMagnification, "toolStripMenuItemPrinterFontUnitMagnification");
            this.toolStripMenuItemPrinterFontUnitMagnification.Click += new System.EventHandler(this.toolStripMenuItemPrinterFontUnitMagnification_Click);
            // 
            // toolStripMenuItemPrinterFontUnitPoint
            // 
            this.toolStripMenuItemPrinterFontUnitPoint.Name = "toolStripMenuItemPrinterFontUnitPoint";
            resources.ApplyResources(this.toolStripMenuItemPrinterFontUnitPoint, "toolStripMenuItemPrinterFontUnitPoint");
            this.toolStripMenuItemPrinterFontUnitPoint.Click += new System.EventHandler(this.toolStripMenuItemPrinterFontUnitPoint_Click);
            // 
            // toolStripSeparatorView2
            // 
            this.toolStripSeparatorView2.Name = "toolStripSeparatorView2";
            resources.ApplyResources(this.toolStripSeparatorView2, "toolStripSeparatorView2");
            // 
            // toolStripMenuItemGrid
            // 
            this.toolStripMenuItemGrid.CheckOnClick = true;
            this.toolStripMenuItemGrid.Image = global::SylaRio.Properties.Resources.MenuGrid;
            resources.ApplyResources(this.toolStripMenuItemGrid, "toolStripMenuItemGrid");
            this.toolStripMenuItemGrid.Name = "toolStripMenuItemGrid";
            this.toolStripMenuItemGrid.Click += new System.EventHandler(this.Grid_Click);
            // 
            // toolStripSeparatorView3
            // 
            this.toolStripSeparatorView3.Name = "toolStripSeparatorView3";
            resources.ApplyResources(this.toolStripSeparatorView3, "toolStripSeparatorView3");
            // 
            // toolStripMenuItemZoomIn
            // 
            this.toolStripMenuItemZoomIn.Image = global::SylaRio.Properties.Resources.MenuZoomIn;
            resources.ApplyResources(this.toolStripMenuItemZoomIn, "toolStripMenuItemZoomIn");
            this.toolStripMenuItemZoomIn.Name = "toolStripMenuItemZoomIn";
            this.toolStripMenuItemZoomIn.Click += new System.EventHandler(this.ZoomIn_Click);
            // 
            // toolStripMenuItemZoomOut
            // 
            this.toolStripMenuItemZoomOut.Image = global::SylaRio.Properties.Resources.MenuZoomOut;
            resources.ApplyResources(this.toolStripMenuItemZoomOut, "toolStripMenuItemZoomOut");
            this.toolStripMenuItemZoomOut.Name = "toolStripMenuItemZoomOut";
            this.toolStripMenuItemZoomOut.Click += new System.EventHandler(this.ZoomOut_Click);
            // 
            // toolStripMenuItemZoomNormal
            // 
            this.toolStripMenuItemZoomNormal.CheckOnClick = true;
            this.toolStripMenuItemZoomNormal.Image = global::SylaRio.Properties.Resources.MenuZoomNormal;
            this.toolStripMenuItemZoomNormal.Name = "toolStripMenuItemZoomNormal";
            resources.ApplyResources(this.toolStripMenuItemZoomNormal, "toolStripMenuItemZoomNormal");
            this.toolStripMenuItemZoomNormal.Click += new System.EventHandler(this.ZoomNormal_Click);
            // 
            // toolStripMenuItemZoomAdjust
            // 
            this.toolStripMenuItemZoomAdjust.CheckOnClick = true;
            this.toolStripMenuItemZoomAdjust.Image = global::SylaRio.Properties.Resources.MenuZoomAdjust;
            this.toolStripMenuItemZoomAdjust.Name = "toolStripMenuItemZoomAdjust";
            resources.ApplyResources(this.toolStripMenuItemZoomAdjust, "toolStripMenuItemZoomAdjust");
            this.toolStripMenuItemZoomAdjust.Click += new System.EventHandler(this.ZoomAdjust_Click);
            // 
            // toolStripMenuItemInsert
            // 
            this.toolStripMenuItemInsert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemSelect,
            this.toolStripSeparatorInsert1,
            this.toolStripMenuItemString,
            this.toolStripMenuItemPrice,
            this.toolStripMenuItemBarcode,
            this.toolStripMenuItemDateTime,
            this.toolStripMenuItemSequence,
            this.toolStripMenuItemGraphic,
            this.toolStripMenuItemFixedGraphic,
            this.toolStripMenuItemSwitchingGraphic,
            this.toolStripMenuItemLine,
            this.toolStripMenuItemFrame,
            this.toolStripMenuItemTable,
            this.toolStripMenuItemCommand,
            this.toolStripSeparatorInsert2,
            this.toolStripMenuItemBarcodeWizard});
            this.toolStripMenuItemInsert.Name = "toolStripMenuItemInsert";
            resources.ApplyResources(this.toolStripMenuItemInsert, "toolStripMenuItemInsert");
            // 
            // toolStripMenuItemSelect
            // 
            this.toolStripMenuItemSelect.Image = global::SylaRio.Properties.Resources.MenuCursor;
            resources.ApplyResources(this.toolStripMenuItemSelect, "toolStripMenuItemSelect");
            this.toolStripMenuItemSelect.Name = "toolStripMenuItemSelect";
            this.toolStripMenuItemSelect.Click += new System.EventHandler(this.Select_Click);
            // 
            // toolStripSeparatorInsert1
            // 
            this.toolStripSeparatorInsert1.Name = "toolStripSeparatorInsert1";
            resources.ApplyResources(this.toolStripSeparatorInsert1, "toolStripSeparatorInsert1");
            // 
            // toolStripMenuItemString
            // 
            this.toolStripMenuItemString.Image = global::SylaRio.Properties.Resources.MenuString;
            resources.ApplyResources(this.toolStripMenuItemString, "toolStripMenuItemString");
            this.toolStripMenuItemString.Name = "toolStripMenuItemString";
            this.toolStripMenuItemString.Click += new System.EventHandler(this.String_Click);
            // 
            // toolStripMenuItemPrice
            // 
            this.toolStripMenuItemPrice.Image = global::SylaRio.Properties.Resources.MenuPrice;
            resources.ApplyResources(this.toolStripMenuItemPrice, "toolStripMenuItemPrice");
            this.toolStripMenuItemPrice.Name = "toolStripMenuItemPrice";
            this.toolStripMenuItemPrice.Tag = SylaRio.Language.Strings.EmptyString;
            this.toolStripMenuItemPrice.Click += new System.EventHandler(this.Price_Click);
            // 
            // toolStripMenuItemBarcode
            // 
            this.toolStripMenuItemBarcode.Image = global::SylaRio.Properties.Resources.MenuBarcode;
            resources.ApplyResources(this.toolStripMenuItemBarcode, "toolStripMenuItemBarcode");
            this.toolStripMenuItemBarcode.Name = "toolStripMenuItemBarcode";
            this.toolStripMenuItemBarcode.Click += new System.EventHandler(this.Barcode_Click);
            // 
            // toolStripMenuItemDateTime
            // 
            this.toolStripMenuItemDateTime.Image = global::SylaRio.Properties.Resources.MenuDateTime;
            resources.ApplyResources(this.toolStripMenuItemDateTime, "toolStripMenuItemDateTime");
            this.toolStripMenuItemDateTime.Name = "toolStripMenuItemDateTime";
            this.toolStripMenuItemDateTime.Click += new System.EventHandler(this.DateTime_Click);
            // 
            // toolStripMenuItemSequence
            // 
            this.toolStripMenuItemSequence.Image = global::SylaRio.Properties.Resources.MenuSequence;
            resources.ApplyResources(this.toolStripMenuItemSequence, "toolStripMenuItemSequence");
            this.toolStripMenuItemSequence.Name = "toolStripMenuItemSequence";
            this.toolStripMenuItemSequence.Click += new System.EventHandler(this.Sequence_Click);
            // 
            // toolStripMenuItemGraphic
            // 
            this.toolStripMenuItemGraphic.Image = global::SylaRio.Properties.Resources.MenuGraphic;
            resources.ApplyResources(this.toolStripMenuItemGraphic, "toolStripMenuItemGraphic");
            this.toolStripMenuItemGraphic.Name = "toolStripMenuItemGraphic";
            this.toolStripMenuItemGraphic.Click += new System.EventHandler(this.FixedGraphic_Click);
            // 
            // toolStripMenuItemFixedGraphic
            // 
            this.toolStripMenuItemFixedGraphic.Image = global::SylaRio.Properties.Resources.MenuGraphic;
            resources.ApplyResources(this.toolStripMenuItemFixedGraphic, "toolStripMenuItemFixedGraphic");
            this.toolStripMenuItemFixedGraphic.Name = "toolStripMenuItemFixedGraphic";
            this.toolStripMenuItemFixedGraphic.Click += new System.EventHandler(this.FixedGraphic_Click);
            // 
            // toolStripMenuItemSwitchingGraphic
            // 
            this.toolStripMenuItemSwitchingGraphic.Image = global::SylaRio.Properties.Resources.MenuGraphicField;
            resources.ApplyResources(this.toolStripMenuItemSwitchingGraphic, "toolStripMenuItemSwitchingGraphic");
            this.toolStripMenuItemSwitchingGraphic.Name = "toolStripMenuItemSwitchingGraphic";
            this.toolStripMenuItemSwitchingGraphic.Click += new System.EventHandler(this.SwitchingGraphic_Click);
            // 
            // toolStripMenuItemLine
            // 
            this.toolStripMenuItemLine.Image = global::SylaRio.Properties.Resources.MenuLine;
            resources.ApplyResources(this.toolStripMenuItemLine, "toolStripMenuItemLine");
            this.toolStripMenuItemLine.Name = "toolStripMenuItemLine";
            this.toolStripMenuItemLine.Click += new System.EventHandler(this.Line_Click);
            // 
            // toolStripMenuItemFrame
            // 
            this.toolStripMenuItemFrame.Image = global::SylaRio.Properties.Resources.MenuFrame;
            resources.ApplyResources(this.toolStripMenuItemFrame, "toolStripMenuItemFrame");
            this.toolStripMenuItemFrame.Name = "toolStripMenuItemFrame";
            this.toolStripMenuItemFrame.Click += new System.EventHandler(this.Frame_Click);
            // 
            // toolStripMenuItemTable
            // 
            this.toolStripMenuItemTable.Image = global::SylaRio.Properties.Resources.MenuTable;
            resources.ApplyResources(this.toolStripMenuItemTable, "toolStripMenuItemTable");
            this.toolStripMenuItemTable.Name = "toolStripMenuItemTable";
            this.toolStripMenuItemTable.Click += new System.EventHandler(this.Table_Click);
            // 
            // toolStripMenuItemCommand
            // 
            this.toolStripMenuItemCommand.Image = global::SylaRio.Properties.Resources.MenuCommand;
            resources.ApplyResources(this.toolStripMenuItemCommand, "toolStripMenuItemCommand");
            this.toolStripMenuItemCommand.Name = "toolStripMenuItemCommand";
            this.toolStripMenuItemCommand.Click += new System.EventHandler(this.Command_Click);
            // 
            // toolStripSeparatorInsert2
            // 
            this.toolStripSeparatorInsert2.Name = "toolStripSeparatorInsert2";
            resources.ApplyResources(this.toolStripSeparatorInsert2, "toolStripSeparatorInsert2");
            // 
            // toolStripMenuItemBarcodeWizard
            // 
            this.toolStripMenuItemBarcodeWizard.Image = global::SylaRio.Properties.Resources.MenuBarcode;
            resources.ApplyResources(this.toolStripMenuItemBarcodeWizard, "toolStripMenuItemBarcodeWizard");
            this.toolStripMenuItemBarcodeWizard.Name = "toolStripMenuItemBarcodeWizard";
            this.toolStripMenuItemBarcodeWizard.Click += new System.EventHandler(this.BarcodeWizard_Click);
            // 
            // toolStripMenuItemData
            // 
            this.toolStripMenuItemData.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemDefineExternalData,
            this.toolStripMenuItemImportExternalData,
            this.toolStripSeparatorData1,
            this.toolStripMenuItemAddNewPresetData,
            this.toolStripMenuItemDefineDatasetOrder,
            this.toolStripSeparatorData2,
            this.toolStripMenuItemDefinePresetTable,
            this.toolStripMenuItemRegisterPresetTable});
            this.toolStripMenuItemData.Name = "toolStripMenuItemData";
            resources.ApplyResources(this.toolStripMenuItemData, "toolStripMenuItemData");
            // 
            // toolStripMenuItemDefineExternalData
            // 
            this.toolStripMenuItemDefineExternalData.Name = "toolStripMenuItemDefineExternalData";
            resources.ApplyResources(this.toolStripMenuItemDefineExternalData, "toolStripMenuItemDefineExternalData");
            this.toolStripMenuItemDefineExternalData.Click += new System.EventHandler(this.DefineExternalData_Click);
            // 
            // toolStripMenuItemImportExternalData
            // 
            this.toolStripMenuItemImportExternalData.Name = "toolStripMenuItemImportExternalData";
            resources.ApplyResources(this.toolStripMenuItemImportExternalData, "toolStripMenuItemImportExternalData");
            this.toolStripMenuItemImportExternalData.Click += new System.EventHandler(this.ImportExternalData_Click);
            // 
            // toolStripSeparatorData1
            // 
            this.toolStripSeparatorData1.Name = "toolStripSeparatorData1";
            resources.ApplyResources(this.toolStripSeparatorData1, "toolStripSeparatorData1");
            // 
            // toolStripMenuItemAddNewPresetData
            // 
            this.toolStripMenuItemAddNewPresetData.Image = global::SylaRio.Properties.Resources.MenuAddNewPreset;
            resources.ApplyResources(this.toolStripMenuItemAddNewPresetData, "toolStripMenuItemAddNewPresetData");
            this.toolStripMenuItemAddNewPresetData.Name = "toolStripMenuItemAddNewPresetData";
            this.toolStripMenuItemAddNewPresetData.Click += new System.EventHandler(this.AddNewPresetData_Click);
            // 
            // toolStripMenuItemDefineDatasetOrder
            // 
            this.toolStripMenuItemDefineDatasetOrder.Name = "toolStripMenuItemDefineDatasetOrder";
            resources.ApplyResources(this.toolStripMenuItemDefineDatasetOrder, "toolStripMenuItemDefineDatasetOrder");
            this.toolStripMenuItemDefineDatasetOrder.Click += new System.EventHandler(this.DefineDatasetOrder_Click);
            // 
            // toolStripSeparatorData2
            // 
            this.toolStripSeparatorData2.Name = "toolStripSeparatorData2";
            resources.ApplyResources(this.toolStripSeparatorData2, "toolStripSeparatorData2");
            // 
            // toolStripMenuItemDefinePresetTable
            // 
            this.toolStripMenuItemDefinePresetTable.Name = "toolStripMenuItemDefinePresetTable";
            resources.ApplyResources(this.toolStripMenuItemDefinePresetTable, "toolStripMenuItemDefinePresetTable");
            this.toolStripMenuItemDefinePresetTable.Click += new System.EventHandler(this.DefinePresetTable_Click);
            // 
            // toolStripMenuItemRegisterPresetTable
            // 
            this.toolStripMenuItemRegisterPresetTable.Name = "toolStripMenuItemRegisterPresetTable";
            resources.ApplyResources(this.toolStripMenuItemRegisterPresetTable, "toolStripMenuItemRegisterPresetTable");
            this.toolStripMenuItemRegisterPresetTable.Click += new System.EventHandler(this.RegisterPresetTable_Click);
            // 
            // toolStripMenuItemTool
            // 
            this.toolStripMenuItemTool.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemConvert,
            this.toolStripSeparatorTool1,
            this.toolStripMenuItemGridSettings,
            this.toolStripMenuItemSettings});
            this.toolStripMenuItemTool.Name = "toolStripMenuItemTool";
            resources.ApplyResources(this.toolStripMenuItemTool, "toolStripMenuItemTool");
            // 
            // toolStripMenuItemConvert
            // 
            this.toolStripMenuItemConvert.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemChangeAllTaxRate,
            this.toolStripMenuItemChangeAllRealTimePrinting});
            this.toolStripMenuItemConvert.Name = "toolStripMenuItemConvert";
            resources.ApplyResources(this.toolStripMenuItemConvert, "toolStripMenuItemConvert");
            // 
            // toolStripMenuItemChangeAllTaxRate
            // 
            this.toolStripMenuItemChangeAllTaxRate.Name = "toolStripMenuItemChangeAllTaxRate";
            resources.ApplyResources(this.toolStripMenuItemChangeAllTaxRate, "toolStripMenuItemChangeAllTaxRate");
            this.toolStripMenuItemChangeAllTaxRate.Click += new System.EventHandler(this.ChangeAllTaxRate_Click);
            // 
            // toolStripMenuItemChangeAllRealTimePrinting
            // 
            this.toolStripMenuItemChangeAllRealTimePrinting.Name = "toolStripMenuItemChangeAllRealTimePrinting";
            resources.ApplyResources(this.toolStripMenuItemChangeAllRealTimePrinting, "toolStripMenuItemChangeAllRealTimePrinting");
            this.toolStripMenuItemChangeAllRealTimePrinting.Click += new System.EventHandler(this.toolStripMenuItemChangeAllRealTimePrinting_Click);
            // 
            // toolStripSeparatorTool1
            // 
            this.toolStripSeparatorTool1.Name = "toolStripSeparatorTool1";
            resources.ApplyResources(this.toolStripSeparatorTool1, "toolStripSeparatorTool1");
            // 
            // toolStripMenuItemGridSettings
            // 
            this.toolStripMenuItemGridSettings.Name = "toolStripMenuItemGridSettings";
            resources.ApplyResources(this.toolStripMenuItemGridSettings, "toolStripMenuItemGridSettings");
            this.toolStripMenuItemGridSettings.Click += new System.EventHandler(this.GridSettings_Click);
            // 
            // toolStripMenuItemSettings
            // 
            this.toolStripMenuItemSettings.Name = "toolStripMenuItemSettings";
            resources.ApplyResources(this.toolStripMenuItemSettings, "toolStripMenuItemSettings");
            this.toolStripMenuItemSettings.Click += new System.EventHandler(this.Settings_Click);
            // 
            // toolStripMenuItemWindow
            // 
            this.toolStripMenuItemWindow.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemWindowCascade,
            this.toolStripMenuItemWindowTileVertically,
            this.toolStripMenuItemWindowTileHorizontally,
            this.toolStripSeparatorWindow1});
            this.toolStripMenuItemWindow.Name = "toolStripMenuItemWindow";
            resources.ApplyResources(this.toolStripMenuItemWindow, "toolStripMenuItemWindow");
            // 
            // toolStripMenuItemWindowCascade
            // 
            this.toolStripMenuItemWindowCascade.Name = "toolStripMenuItemWindowCascade";
            resources.ApplyResources(this.toolStripMenuItemWindowCascade, "toolStripMenuItemWindowCascade");
            this.toolStripMenuItemWindowCascade.Click += new System.EventHandler(this.WindowCascade_Click);
            // 
            // toolStripMenuItemWindowTileVertically
            // 
            this.toolStripMenuItemWindowTileVertically.Name = "toolStripMenuItemWindowTileVertically";
            resources.ApplyResources(this.toolStripMenuItemWindowTileVertically, "toolStripMenuItemWindowTileVertically");
            this.toolStripMenuItemWindowTileVertically.Click += new System.EventHandler(this.WindowTileVertically_Click);
            // 
            // toolStripMenuItemWindowTileHorizontally
            // 
            this.toolStripMenuItemWindowTileHorizontally.Name = "toolStripMenuItemWindowTileHorizontally";
            resources.ApplyResources(this.toolStripMenuItemWindowTileHorizontally, "toolStripMenuItemWindowTileHorizontally");
            this.toolStripMenuItemWindowTileHorizontally.Click += new System.EventHandler(this.WindowTileHorizontally_Click);
            // 
            // toolStripSeparatorWindow1
            // 
            this.toolStripSeparatorWindow1.Name = "toolStripSeparatorWindow1";
            resources.ApplyResources(this.toolStripSeparatorWindow1, "toolStripSeparatorWindow1");
            // 
            // toolStripMenuItemHelp
            // 
            this.toolStripMenuItemHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemShowHelp,
            this.toolStripSeparatorHelp1,
            this.toolStripMenuItemVersion,
            this.toolStripMenuItemRemoteSupport});
            this.toolStripMenuItemHelp.Name = "toolStripMenuItemHelp";
            resources.ApplyResources(this.toolStripMenuItemHelp, "toolStripMenuItemHelp");
            // 
            // toolStripMenuItemShowHelp
            // 
            this.toolStripMenuItemShowHelp.Image = global::SylaRio.Properties.Resources.MenuShowHelp;
            resources.ApplyResources(this.toolStripMenuItemShowHelp, "toolStripMenuItemShowHelp");
            this.toolStripMenuItemShowHelp.Name = "toolStripMenuItemShowHelp";
            this.toolStripMenuItemShowHelp.Click += new System.EventHandler(this.ShowHelp_Click);
            // 
            // toolStripSeparatorHelp1
            // 
            this.toolStripSeparatorHelp1.Name = "toolStripSeparatorHelp1";
            resources.ApplyResources(this.toolStripSeparatorHelp1, "toolStripSeparatorHelp1");
            // 
            // toolStripMenuItemVersion
            // 
            this.toolStripMenuItemVersion.Name = "toolStripMenuItemVersion";
            resources.ApplyResources(this.toolStripMenuItemVersion, "toolStripMenuItemVersion");
            this.toolStripMenuItemVersion.Click += new System.EventHandler(this.Version_Click);
            // 
            // toolStripMenuItemRemoteSupport
            // 
            this.toolStripMenuItemRemoteSupport.Name = "toolStripMenuItemRemoteSupport";
            resources.ApplyResources(this.toolStripMenuItemRemoteSupport, "toolStripMenuItemRemoteSupport");
            this.toolStripMenuItemRemoteSupport.Click += new System.EventHandler(this.RemoteSupport_Click);
            // 
            // statusStrip
            // 
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel,
            this.toolStripProgressBar});
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.BackColor = System.Drawing.SystemColors.Control;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            // 
            // toolStripProgressBar
            // 
            this.toolStripProgressBar.Name = "toolStripProgressBar";
            resources.ApplyResources(this.toolStripProgressBar, "toolStripProgressBar");
            // 
            // toolStripStandard
            // 
            resources.ApplyResources(this.toolStripStandard, "toolStripStandard");
            this.toolStripStandard.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripStandard.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripDropDownButtonAddNew,
            this.toolStripButtonSaveProject,
            this.toolStripButtonImportSample,
            this.toolStripButtonAddFile,
            this.toolStripSeparator2,
            this.toolStripButtonPreviewTestPrint,
            this.toolStripButtonOutputCommand,
            this.toolStripButtonOutputCommandToSdCard,
            this.toolStripButtonOutputCommandToUsb,
            this.toolStripSeparator22,
            this.toolStripButtonUndo,
            this.toolStripButtonRedo,
            this.toolStripButtonCut,
            this.toolStripButtonCopy,
            this.toolStripButtonPaste,
            this.toolStripSeparator25,
            this.toolStripButtonShowHelp});
            this.toolStripStandard.Name = "toolStripStandard";
            // 
            // toolStripDropDownButtonAddNew
            // 
            this.toolStripDropDownButtonAddNew.AutoToolTip = false;
            this.toolStripDropDownButtonAddNew.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripDropDownButtonAddNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemToolAddNewProject,
            this.toolStripSeparatorToolAddNew1,
            this.toolStripMenuItemToolAddNewPresetLayout,
            this.toolStripMenuItemToolAddNewGroup,
            this.toolStripMenuItemToolAddNewFolder,
            this.toolStripMenuItemToolAddNewTemplate,
            this.toolStripMenuItemToolAddNewPresetData,
            this.toolStripMenuItemToolAddNewLayout,
            this.toolStripMenuItemToolAddNewTable,
            this.toolStripMenuItemToolAddNewGraphicTable,
            this.toolStripMenuItemToolAddNewGraphic,
            this.toolStripMenuItemToolAddNewExChar,
            this.toolStripMenuItemToolAddNewInternal});
            this.toolStripDropDownButtonAddNew.Image = global::SylaRio.Properties.Resources.ToolAddNew;
            resources.ApplyResources(this.toolStripDropDownButtonAddNew, "toolStripDropDownButtonAddNew");
            this.toolStripDropDownButtonAddNew.Name = "toolStripDropDownButtonAddNew";
            // 
            // toolStripMenuItemToolAddNewProject
            // 
            this.toolStripMenuItemToolAddNewProject.Image = global::SylaRio.Properties.Resources.ToolCreateNewProject;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewProject, "toolStripMenuItemToolAddNewProject");
            this.toolStripMenuItemToolAddNewProject.Name = "toolStripMenuItemToolAddNewProject";
            this.toolStripMenuItemToolAddNewProject.Click += new System.EventHandler(this.AddNewProject_Click);
            // 
            // toolStripSeparatorToolAddNew1
            // 
            this.toolStripSeparatorToolAddNew1.Name = "toolStripSeparatorToolAddNew1";
            resources.ApplyResources(this.toolStripSeparatorToolAddNew1, "toolStripSeparatorToolAddNew1");
            // 
            // toolStripMenuItemToolAddNewPresetLayout
            // 
            this.toolStripMenuItemToolAddNewPresetLayout.Image = global::SylaRio.Properties.Resources.ToolAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewPresetLayout, "toolStripMenuItemToolAddNewPresetLayout");
            this.toolStripMenuItemToolAddNewPresetLayout.Name = "toolStripMenuItemToolAddNewPresetLayout";
            this.toolStripMenuItemToolAddNewPresetLayout.Click += new System.EventHandler(this.AddNewPresetLayout_Click);
            // 
            // toolStripMenuItemToolAddNewGroup
            // 
            this.toolStripMenuItemToolAddNewGroup.Image = global::SylaRio.Properties.Resources.ToolAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewGroup, "toolStripMenuItemToolAddNewGroup");
            this.toolStripMenuItemToolAddNewGroup.Name = "toolStripMenuItemToolAddNewGroup";
            this.toolStripMenuItemToolAddNewGroup.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemToolAddNewFolder
            // 
            this.toolStripMenuItemToolAddNewFolder.Image = global::SylaRio.Properties.Resources.ToolAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewFolder, "toolStripMenuItemToolAddNewFolder");
            this.toolStripMenuItemToolAddNewFolder.Name = "toolStripMenuItemToolAddNewFolder";
            this.toolStripMenuItemToolAddNewFolder.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemToolAddNewTemplate
            // 
            this.toolStripMenuItemToolAddNewTemplate.Image = global::SylaRio.Properties.Resources.ToolAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewTemplate, "toolStripMenuItemToolAddNewTemplate");
            this.toolStripMenuItemToolAddNewTemplate.Name = "toolStripMenuItemToolAddNewTemplate";
            this.toolStripMenuItemToolAddNewTemplate.Click += new System.EventHandler(this.AddNewTemplate_Click);
            // 
            // toolStripMenuItemToolAddNewPresetData
            // 
            this.toolStripMenuItemToolAddNewPresetData.Image = global::SylaRio.Properties.Resources.ToolAddNewPreset;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewPresetData, "toolStripMenuItemToolAddNewPresetData");
            this.toolStripMenuItemToolAddNewPresetData.Name = "toolStripMenuItemToolAddNewPresetData";
            this.toolStripMenuItemToolAddNewPresetData.Click += new System.EventHandler(this.AddNewPresetData_Click);
            // 
            // toolStripMenuItemToolAddNewLayout
            // 
            this.toolStripMenuItemToolAddNewLayout.Image = global::SylaRio.Properties.Resources.ToolAddNewLayout;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewLayout, "toolStripMenuItemToolAddNewLayout");
            this.toolStripMenuItemToolAddNewLayout.Name = "toolStripMenuItemToolAddNewLayout";
            this.toolStripMenuItemToolAddNewLayout.Click += new System.EventHandler(this.AddNewLayout_Click);
            // 
            // toolStripMenuItemToolAddNewTable
            // 
            this.toolStripMenuItemToolAddNewTable.Image = global::SylaRio.Properties.Resources.ToolAddNewTable;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewTable, "toolStripMenuItemToolAddNewTable");
            this.toolStripMenuItemToolAddNewTable.Name = "toolStripMenuItemToolAddNewTable";
            this.toolStripMenuItemToolAddNewTable.Click += new System.EventHandler(this.AddNewTable_Click);
            // 
            // toolStripMenuItemToolAddNewGraphicTable
            // 
            this.toolStripMenuItemToolAddNewGraphicTable.Image = global::SylaRio.Properties.Resources.ToolAddNewGraphicTable;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewGraphicTable, "toolStripMenuItemToolAddNewGraphicTable");
            this.toolStripMenuItemToolAddNewGraphicTable.Name = "toolStripMenuItemToolAddNewGraphicTable";
            this.toolStripMenuItemToolAddNewGraphicTable.Click += new System.EventHandler(this.AddNewGraphicTable_Click);
            // 
            // toolStripMenuItemToolAddNewGraphic
            // 
            this.toolStripMenuItemToolAddNewGraphic.Image = global::SylaRio.Properties.Resources.ToolAddNewGraphic;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewGraphic, "toolStripMenuItemToolAddNewGraphic");
            this.toolStripMenuItemToolAddNewGraphic.Name = "toolStripMenuItemToolAddNewGraphic";
            this.toolStripMenuItemToolAddNewGraphic.Click += new System.EventHandler(this.AddNewGraphic_Click);
            // 
            // toolStripMenuItemToolAddNewExChar
            // 
            this.toolStripMenuItemToolAddNewExChar.Image = global::SylaRio.Properties.Resources.ToolAddNewExChar;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewExChar, "toolStripMenuItemToolAddNewExChar");
            this.toolStripMenuItemToolAddNewExChar.Name = "toolStripMenuItemToolAddNewExChar";
            this.toolStripMenuItemToolAddNewExChar.Click += new System.EventHandler(this.AddNewExChar_Click);
            // 
            // toolStripMenuItemToolAddNewInternal
            // 
            this.toolStripMenuItemToolAddNewInternal.Image = global::SylaRio.Properties.Resources.ToolAddNewInternal;
            resources.ApplyResources(this.toolStripMenuItemToolAddNewInternal, "toolStripMenuItemToolAddNewInternal");
            this.toolStripMenuItemToolAddNewInternal.Name = "toolStripMenuItemToolAddNewInternal";
            this.toolStripMenuItemToolAddNewInternal.Click += new System.EventHandler(this.AddNewInternal_Click);
            // 
            // toolStripButtonSaveProject
            // 
            this.toolStripButtonSaveProject.AutoToolTip = false;
            this.toolStripButtonSaveProject.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveProject.Image = global::SylaRio.Properties.Resources.ToolSaveProject;
            resources.ApplyResources(this.toolStripButtonSaveProject, "toolStripButtonSaveProject");
            this.toolStripButtonSaveProject.Name = "toolStripButtonSaveProject";
            this.toolStripButtonSaveProject.Click += new System.EventHandler(this.SaveProject_Click);
            // 
            // toolStripButtonImportSample
            // 
            this.toolStripButtonImportSample.AutoToolTip = false;
            this.toolStripButtonImportSample.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonImportSample.Image = global::SylaRio.Properties.Resources.ToolImportSample;
            resources.ApplyResources(this.toolStripButtonImportSample, "toolStripButtonImportSample");
            this.toolStripButtonImportSample.Name = "toolStripButtonImportSample";
            this.toolStripButtonImportSample.Click += new System.EventHandler(this.ImportSample_Click);
            // 
            // toolStripButtonAddFile
            // 
            this.toolStripButtonAddFile.AutoToolTip = false;
            this.toolStripButtonAddFile.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddFile.Image = global::SylaRio.Properties.Resources.ToolAddFile;
            resources.ApplyResources(this.toolStripButtonAddFile, "toolStripButtonAddFile");
            this.toolStripButtonAddFile.Name = "toolStripButtonAddFile";
            this.toolStripButtonAddFile.Click += new System.EventHandler(this.AddFile_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonPreviewTestPrint
            // 
            this.toolStripButtonPreviewTestPrint.AutoToolTip = false;
            this.toolStripButtonPreviewTestPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPreviewTestPrint.Image = global::SylaRio.Properties.Resources.ToolPreviewTestPrint;
            resources.ApplyResources(this.toolStripButtonPreviewTestPrint, "toolStripButtonPreviewTestPrint");
            this.toolStripButtonPreviewTestPrint.Name = "toolStripButtonPreviewTestPrint";
            this.toolStripButtonPreviewTestPrint.Click += new System.EventHandler(this.PreviewTest_Click);
            // 
            // toolStripButtonOutputCommand
            // 
            this.toolStripButtonOutputCommand.AutoToolTip = false;
            this.toolStripButtonOutputCommand.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOutputCommand.Image = global::SylaRio.Properties.Resources.ToolUsbDownload;
            resources.ApplyResources(this.toolStripButtonOutputCommand, "toolStripButtonOutputCommand");
            this.toolStripButtonOutputCommand.Name = "toolStripButtonOutputCommand";
            this.toolStripButtonOutputCommand.Click += new System.EventHandler(this.OutputCommand_Click);
            // 
            // toolStripButtonOutputCommandToSdCard
            // 
            this.toolStripButtonOutputCommandToSdCard.AutoToolTip = false;
            this.toolStripButtonOutputCommandToSdCard.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOutputCommandToSdCard.Image = global::SylaRio.Properties.Resources.ToolSDCardOutput;
            resources.ApplyResources(this.toolStripButtonOutputCommandToSdCard, "toolStripButtonOutputCommandToSdCard");
            this.toolStripButtonOutputCommandToSdCard.Name = "toolStripButtonOutputCommandToSdCard";
            this.toolStripButtonOutputCommandToSdCard.Click += new System.EventHandler(this.OutputCommandToSdCard_Click);
            // 
            // toolStripButtonOutputCommandToUsb
            // 
            this.toolStripButtonOutputCommandToUsb.AutoToolTip = false;
            this.toolStripButtonOutputCommandToUsb.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonOutputCommandToUsb.Image = global::SylaRio.Properties.Resources.ToolUsbDownload;
            resources.ApplyResources(this.toolStripButtonOutputCommandToUsb, "toolStripButtonOutputCommandToUsb");
            this.toolStripButtonOutputCommandToUsb.Name = "toolStripButtonOutputCommandToUsb";
            this.toolStripButtonOutputCommandToUsb.Click += new System.EventHandler(this.OutputCommandToUsb_Click);
            // 
            // toolStripSeparator22
            // 
            this.toolStripSeparator22.Name = "toolStripSeparator22";
            resources.ApplyResources(this.toolStripSeparator22, "toolStripSeparator22");
            // 
            // toolStripButtonUndo
            // 
            this.toolStripButtonUndo.AutoToolTip = false;
            this.toolStripButtonUndo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUndo.Image = global::SylaRio.Properties.Resources.ToolUndo;
            resources.ApplyResources(this.toolStripButtonUndo, "toolStripButtonUndo");
            this.toolStripButtonUndo.Name = "toolStripButtonUndo";
            this.toolStripButtonUndo.Click += new System.EventHandler(this.Undo_Click);
            // 
            // toolStripButtonRedo
            // 
            this.toolStripButtonRedo.AutoToolTip = false;
            this.toolStripButtonRedo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRedo.Image = global::SylaRio.Properties.Resources.ToolRedo;
            resources.ApplyResources(this.toolStripButtonRedo, "toolStripButtonRedo");
            this.toolStripButtonRedo.Name = "toolStripButtonRedo";
            this.toolStripButtonRedo.Click += new System.EventHandler(this.Redo_Click);
            // 
            // toolStripButtonCut
            // 
            this.toolStripButtonCut.AutoToolTip = false;
            this.toolStripButtonCut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCut.Image = global::SylaRio.Properties.Resources.ToolCut;
            resources.ApplyResources(this.toolStripButtonCut, "toolStripButtonCut");
            this.toolStripButtonCut.Name = "toolStripButtonCut";
            this.toolStripButtonCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripButtonCopy
            // 
            this.toolStripButtonCopy.AutoToolTip = false;
            this.toolStripButtonCopy.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCopy.Image = global::SylaRio.Properties.Resources.ToolCopy;
            resources.ApplyResources(this.toolStripButtonCopy, "toolStripButtonCopy");
            this.toolStripButtonCopy.Name = "toolStripButtonCopy";
            this.toolStripButtonCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripButtonPaste
            // 
            this.toolStripButtonPaste.AutoToolTip = false;
            this.toolStripButtonPaste.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPaste.Image = global::SylaRio.Properties.Resources.ToolPaste;
            resources.ApplyResources(this.toolStripButtonPaste, "toolStripButtonPaste");
            this.toolStripButtonPaste.Name = "toolStripButtonPaste";
            this.toolStripButtonPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // toolStripSeparator25
            // 
            this.toolStripSeparator25.Name = "toolStripSeparator25";
            resources.ApplyResources(this.toolStripSeparator25, "toolStripSeparator25");
            // 
            // toolStripButtonShowHelp
            // 
            this.toolStripButtonShowHelp.AutoToolTip = false;
            this.toolStripButtonShowHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowHelp.Image = global::SylaRio.Properties.Resources.ToolShowHelp;
            resources.ApplyResources(this.toolStripButtonShowHelp, "toolStripButtonShowHelp");
            this.toolStripButtonShowHelp.Name = "toolStripButtonShowHelp";
            this.toolStripButtonShowHelp.Click += new System.EventHandler(this.ShowHelp_Click);
            // 
            // toolStripLayoutObject
            // 
            resources.ApplyResources(this.toolStripLayoutObject, "toolStripLayoutObject");
            this.toolStripLayoutObject.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripLayoutObject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSelect,
            this.toolStripSeparatorLayoutObject1,
            this.toolStripButtonString,
            this.toolStripButtonPrice,
            this.toolStripButtonBarcode,
            this.toolStripButtonDateTime,
            this.toolStripButtonSequence,
            this.toolStripButtonGraphic,
            this.toolStripButtonFixedGraphic,
            this.toolStripButtonSwitchingGraphic,
            this.toolStripButtonLine,
            this.toolStripButtonFrame,
            this.toolStripButtonTable,
            this.toolStripButtonCommand,
            this.toolStripSeparatorLayoutObject2,
            this.toolStripButtonBarcodeWizard});
            this.toolStripLayoutObject.Name = "toolStripLayoutObject";
            // 
            // toolStripButtonSelect
            // 
            this.toolStripButtonSelect.AutoToolTip = false;
            this.toolStripButtonSelect.Checked = true;
            this.toolStripButtonSelect.CheckState = System.Windows.Forms.CheckState.Checked;
            this.toolStripButtonSelect.Image = global::SylaRio.Properties.Resources.ToolCursor;
            resources.ApplyResources(this.toolStripButtonSelect, "toolStripButtonSelect");
            this.toolStripButtonSelect.Name = "toolStripButtonSelect";
            this.toolStripButtonSelect.Click += new System.EventHandler(this.Select_Click);
            // 
            // toolStripSeparatorLayoutObject1
            // 
            this.toolStripSeparatorLayoutObject1.Name = "toolStripSeparatorLayoutObject1";
            resources.ApplyResources(this.toolStripSeparatorLayoutObject1, "toolStripSeparatorLayoutObject1");
            // 
            // toolStripButtonString
            // 
            this.toolStripButtonString.AutoToolTip = false;
            this.toolStripButtonString.Image = global::SylaRio.Properties.Resources.ToolString;
            resources.ApplyResources(this.toolStripButtonString, "toolStripButtonString");
            this.toolStripButtonString.Name = "toolStripButtonString";
            this.toolStripButtonString.Click += new System.EventHandler(this.String_Click);
            // 
            // toolStripButtonPrice
            // 
            this.toolStripButtonPrice.AutoToolTip = false;
            this.toolStripButtonPrice.Image = global::SylaRio.Properties.Resources.ToolPrice;
            resources.ApplyResources(this.toolStripButtonPrice, "toolStripButtonPrice");
            this.toolStripButtonPrice.Name = "toolStripButtonPrice";
            this.toolStripButtonPrice.Click += new System.EventHandler(this.Price_Click);
            // 
            // toolStripButtonBarcode
            // 
            this.toolStripButtonBarcode.AutoToolTip = false;
            this.toolStripButtonBarcode.Image = global::SylaRio.Properties.Resources.ToolBarcode;
            resources.ApplyResources(this.toolStripButtonBarcode, "toolStripButtonBarcode");
            this.toolStripButtonBarcode.Name = "toolStripButtonBarcode";
            this.toolStripButtonBarcode.Click += new System.EventHandler(this.Barcode_Click);
            // 
            // toolStripButtonDateTime
            // 
            this.toolStripButtonDateTime.AutoToolTip = false;
            this.toolStripButtonDateTime.Image = global::SylaRio.Properties.Resources.ToolDateTime;
            resources.ApplyResources(this.toolStripButtonDateTime, "toolStripButtonDateTime");
            this.toolStripButtonDateTime.Name = "toolStripButtonDateTime";
            this.toolStripButtonDateTime.Click += new System.EventHandler(this.DateTime_Click);
            // 
            // toolStripButtonSequence
            // 
            this.toolStripButtonSequence.AutoToolTip = false;
            this.toolStripButtonSequence.Image = global::SylaRio.Properties.Resources.ToolSequence;
            resources.ApplyResources(this.toolStripButtonSequence, "toolStripButtonSequence");
            this.toolStripButtonSequence.Name = "toolStripButtonSequence";
            this.toolStripButtonSequence.Click += new System.EventHandler(this.Sequence_Click);
            // 
            // toolStripButtonGraphic
            // 
            this.toolStripButtonGraphic.AutoToolTip = false;
            this.toolStripButtonGraphic.Image = global::SylaRio.Properties.Resources.ToolGraphic;
            resources.ApplyResources(this.toolStripButtonGraphic, "toolStripButtonGraphic");
            this.toolStripButtonGraphic.Name = "toolStripButtonGraphic";
            this.toolStripButtonGraphic.Click += new System.EventHandler(this.FixedGraphic_Click);
            // 
            // toolStripButtonFixedGraphic
            // 
            this.toolStripButtonFixedGraphic.AutoToolTip = false;
            this.toolStripButtonFixedGraphic.Image = global::SylaRio.Properties.Resources.ToolGraphic;
            resources.ApplyResources(this.toolStripButtonFixedGraphic, "toolStripButtonFixedGraphic");
            this.toolStripButtonFixedGraphic.Name = "toolStripButtonFixedGraphic";
            this.toolStripButtonFixedGraphic.Click += new System.EventHandler(this.FixedGraphic_Click);
            // 
            // toolStripButtonSwitchingGraphic
            // 
            this.toolStripButtonSwitchingGraphic.AutoToolTip = false;
            this.toolStripButtonSwitchingGraphic.Image = global::SylaRio.Properties.Resources.ToolGraphicField;
            resources.ApplyResources(this.toolStripButtonSwitchingGraphic, "toolStripButtonSwitchingGraphic");
            this.toolStripButtonSwitchingGraphic.Name = "toolStripButtonSwitchingGraphic";
            this.toolStripButtonSwitchingGraphic.Click += new System.EventHandler(this.SwitchingGraphic_Click);
            // 
            // toolStripButtonLine
            // 
            this.toolStripButtonLine.AutoToolTip = false;
            this.toolStripButtonLine.Image = global::SylaRio.Properties.Resources.ToolLine;
            resources.ApplyResources(this.toolStripButtonLine, "toolStripButtonLine");
            this.toolStripButtonLine.Name = "toolStripButtonLine";
            this.toolStripButtonLine.Click += new System.EventHandler(this.Line_Click);
            // 
            // toolStripButtonFrame
            // 
            this.toolStripButtonFrame.AutoToolTip = false;
            this.toolStripButtonFrame.Image = global::SylaRio.Properties.Resources.ToolFrame;
            resources.ApplyResources(this.toolStripButtonFrame, "toolStripButtonFrame");
            this.toolStripButtonFrame.Name = "toolStripButtonFrame";
            this.toolStripButtonFrame.Click += new System.EventHandler(this.Frame_Click);
            // 
            // toolStripButtonTable
            // 
            this.toolStripButtonTable.AutoToolTip = false;
            this.toolStripButtonTable.Image = global::SylaRio.Properties.Resources.ToolTablle;
            resources.ApplyResources(this.toolStripButtonTable, "toolStripButtonTable");
            this.toolStripButtonTable.Name = "toolStripButtonTable";
            this.toolStripButtonTable.Click += new System.EventHandler(this.Table_Click);
            // 
            // toolStripButtonCommand
            // 
            this.toolStripButtonCommand.AutoToolTip = false;
            this.toolStripButtonCommand.Image = global::SylaRio.Properties.Resources.ToolCommand;
            resources.ApplyResources(this.toolStripButtonCommand, "toolStripButtonCommand");
            this.toolStripButtonCommand.Name = "toolStripButtonCommand";
            this.toolStripButtonCommand.Click += new System.EventHandler(this.Command_Click);
            // 
            // toolStripSeparatorLayoutObject2
            // 
            this.toolStripSeparatorLayoutObject2.Name = "toolStripSeparatorLayoutObject2";
            resources.ApplyResources(this.toolStripSeparatorLayoutObject2, "toolStripSeparatorLayoutObject2");
            // 
            // toolStripButtonBarcodeWizard
            // 
            this.toolStripButtonBarcodeWizard.AutoToolTip = false;
            this.toolStripButtonBarcodeWizard.Image = global::SylaRio.Properties.Resources.ToolBarcode;
            resources.ApplyResources(this.toolStripButtonBarcodeWizard, "toolStripButtonBarcodeWizard");
            this.toolStripButtonBarcodeWizard.Name = "toolStripButtonBarcodeWizard";
            this.toolStripButtonBarcodeWizard.Click += new System.EventHandler(this.BarcodeWizard_Click);
            // 
            // toolStripFaceAndJustification
            // 
            resources.ApplyResources(this.toolStripFaceAndJustification, "toolStripFaceAndJustification");
            this.toolStripFaceAndJustification.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripFaceAndJustification.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBold,
            this.toolStripButtonItalic,
            this.toolStripButtonUnderline,
            this.toolStripSeparator12,
            this.toolStripButtonJustifyLeft,
            this.toolStripButtonJustifyHorizontalCenter,
            this.toolStripButtonJustifyRight,
            this.toolStripButtonJustifyEven,
            this.toolStripButtonJustifyTop,
            this.toolStripButtonJustifyVerticalCenter,
            this.toolStripButtonJustifyBottom});
            this.toolStripFaceAndJustification.Name = "toolStripFaceAndJustification";
            // 
            // toolStripButtonBold
            // 
            this.toolStripButtonBold.AutoToolTip = false;
            this.toolStripButtonBold.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonBold.Image = global::SylaRio.Properties.Resources.ToolFontBold;
            resources.ApplyResources(this.toolStripButtonBold, "toolStripButtonBold");
            this.toolStripButtonBold.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonBold.Name = "toolStripButtonBold";
            this.toolStripButtonBold.Click += new System.EventHandler(this.Bold_Click);
            // 
            // toolStripButtonItalic
            // 
            this.toolStripButtonItalic.AutoToolTip = false;
            this.toolStripButtonItalic.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonItalic.Image = global::SylaRio.Properties.Resources.ToolFontItalic;
            resources.ApplyResources(this.toolStripButtonItalic, "toolStripButtonItalic");
            this.toolStripButtonItalic.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonItalic.Name = "toolStripButtonItalic";
            this.toolStripButtonItalic.Click += new System.EventHandler(this.Italic_Click);
            // 
            // toolStripButtonUnderline
            // 
            this.toolStripButtonUnderline.AutoToolTip = false;
            this.toolStripButtonUnderline.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonUnderline.Image = global::SylaRio.Properties.Resources.ToolFontUnderLine;
            resources.ApplyResources(this.toolStripButtonUnderline, "toolStripButtonUnderline");
            this.toolStripButtonUnderline.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonUnderline.Name = "toolStripButtonUnderline";
            this.toolStripButtonUnderline.Click += new System.EventHandler(this.Underline_Click);
            // 
            // toolStripSeparator12
            // 
            this.toolStripSeparator12.Name = "toolStripSeparator12";
            resources.ApplyResources(this.toolStripSeparator12, "toolStripSeparator12");
            // 
            // toolStripButtonJustifyLeft
            // 
            this.toolStripButtonJustifyLeft.AutoToolTip = false;
            this.toolStripButtonJustifyLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyLeft.Image = global::SylaRio.Properties.Resources.ToolAlignmentLeft;
            resources.ApplyResources(this.toolStripButtonJustifyLeft, "toolStripButtonJustifyLeft");
            this.toolStripButtonJustifyLeft.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyLeft.Name = "toolStripButtonJustifyLeft";
            this.toolStripButtonJustifyLeft.Click += new System.EventHandler(this.JustifyLeft_Click);
            // 
            // toolStripButtonJustifyHorizontalCenter
            // 
            this.toolStripButtonJustifyHorizontalCenter.AutoToolTip = false;
            this.toolStripButtonJustifyHorizontalCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyHorizontalCenter.Image = global::SylaRio.Properties.Resources.ToolAlignmentCenter;
            resources.ApplyResources(this.toolStripButtonJustifyHorizontalCenter, "toolStripButtonJustifyHorizontalCenter");
            this.toolStripButtonJustifyHorizontalCenter.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyHorizontalCenter.Name = "toolStripButtonJustifyHorizontalCenter";
            this.toolStripButtonJustifyHorizontalCenter.Click += new System.EventHandler(this.JustifyHorizontalCenter_Click);
            // 
            // toolStripButtonJustifyRight
            // 
            this.toolStripButtonJustifyRight.AutoToolTip = false;
            this.toolStripButtonJustifyRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyRight.Image = global::SylaRio.Properties.Resources.ToolAlignmentRight;
            resources.ApplyResources(this.toolStripButtonJustifyRight, "toolStripButtonJustifyRight");
            this.toolStripButtonJustifyRight.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyRight.Name = "toolStripButtonJustifyRight";
            this.toolStripButtonJustifyRight.Click += new System.EventHandler(this.JustifyRight_Click);
            // 
            // toolStripButtonJustifyEven
            // 
            this.toolStripButtonJustifyEven.AutoToolTip = false;
            this.toolStripButtonJustifyEven.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyEven.Image = global::SylaRio.Properties.Resources.ToolAlignmentEven;
            resources.ApplyResources(this.toolStripButtonJustifyEven, "toolStripButtonJustifyEven");
            this.toolStripButtonJustifyEven.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyEven.Name = "toolStripButtonJustifyEven";
            this.toolStripButtonJustifyEven.Click += new System.EventHandler(this.JustifyEven_Click);
            // 
            // toolStripButtonJustifyTop
            // 
            this.toolStripButtonJustifyTop.AutoToolTip = false;
            this.toolStripButtonJustifyTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyTop.Image = global::SylaRio.Properties.Resources.ToolAlignmentTop;
            resources.ApplyResources(this.toolStripButtonJustifyTop, "toolStripButtonJustifyTop");
            this.toolStripButtonJustifyTop.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyTop.Name = "toolStripButtonJustifyTop";
            this.toolStripButtonJustifyTop.Click += new System.EventHandler(this.JustifyTop_Click);
            // 
            // toolStripButtonJustifyVerticalCenter
            // 
            this.toolStripButtonJustifyVerticalCenter.AutoToolTip = false;
            this.toolStripButtonJustifyVerticalCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyVerticalCenter.Image = global::SylaRio.Properties.Resources.ToolAlignmentMiddle;
            resources.ApplyResources(this.toolStripButtonJustifyVerticalCenter, "toolStripButtonJustifyVerticalCenter");
            this.toolStripButtonJustifyVerticalCenter.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyVerticalCenter.Name = "toolStripButtonJustifyVerticalCenter";
            this.toolStripButtonJustifyVerticalCenter.Click += new System.EventHandler(this.JustifyVerticalCenter_Click);
            // 
            // toolStripButtonJustifyBottom
            // 
            this.toolStripButtonJustifyBottom.AutoToolTip = false;
            this.toolStripButtonJustifyBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonJustifyBottom.Image = global::SylaRio.Properties.Resources.ToolAlignmentBottom;
            resources.ApplyResources(this.toolStripButtonJustifyBottom, "toolStripButtonJustifyBottom");
            this.toolStripButtonJustifyBottom.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonJustifyBottom.Name = "toolStripButtonJustifyBottom";
            this.toolStripButtonJustifyBottom.Click += new System.EventHandler(this.JustifyBottom_Click);
            // 
            // toolStripLayoutView
            // 
            resources.ApplyResources(this.toolStripLayoutView, "toolStripLayoutView");
            this.toolStripLayoutView.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripLayoutView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripButtonZoomNormal,
            this.toolStripButtonZoomAdjust,
            this.toolStripSeparator17,
            this.toolStripButtonGrid});
            this.toolStripLayoutView.Name = "toolStripLayoutView";
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.AutoToolTip = false;
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Image = global::SylaRio.Properties.Resources.ToolZoomIn;
            resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
            this.toolStripButtonZoomIn.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.ZoomIn_Click);
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.AutoToolTip = false;
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Image = global::SylaRio.Properties.Resources.ToolZoomOut;
            resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
            this.toolStripButtonZoomOut.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.ZoomOut_Click);
            // 
            // toolStripButtonZoomNormal
            // 
            this.toolStripButtonZoomNormal.AutoToolTip = false;
            this.toolStripButtonZoomNormal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomNormal.Image = global::SylaRio.Properties.Resources.ToolZoomNormal;
            resources.ApplyResources(this.toolStripButtonZoomNormal, "toolStripButtonZoomNormal");
            this.toolStripButtonZoomNormal.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonZoomNormal.Name = "toolStripButtonZoomNormal";
            this.toolStripButtonZoomNormal.Click += new System.EventHandler(this.ZoomNormal_Click);
            // 
            // toolStripButtonZoomAdjust
            // 
            this.toolStripButtonZoomAdjust.AutoToolTip = false;
            this.toolStripButtonZoomAdjust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomAdjust.Image = global::SylaRio.Properties.Resources.ToolZoomAdjust;
            resources.ApplyResources(this.toolStripButtonZoomAdjust, "toolStripButtonZoomAdjust");
            this.toolStripButtonZoomAdjust.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonZoomAdjust.Name = "toolStripButtonZoomAdjust";
            this.toolStripButtonZoomAdjust.Click += new System.EventHandler(this.ZoomAdjust_Click);
            // 
            // toolStripSeparator17
            // 
            this.toolStripSeparator17.Name = "toolStripSeparator17";
            resources.ApplyResources(this.toolStripSeparator17, "toolStripSeparator17");
            // 
            // toolStripButtonGrid
            // 
            this.toolStripButtonGrid.AutoToolTip = false;
            this.toolStripButtonGrid.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGrid.Image = global::SylaRio.Properties.Resources.ToolGrid;
            resources.ApplyResources(this.toolStripButtonGrid, "toolStripButtonGrid");
            this.toolStripButtonGrid.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonGrid.Name = "toolStripButtonGrid";
            this.toolStripButtonGrid.Click += new System.EventHandler(this.Grid_Click);
            // 
            // toolStripPosition
            // 
            resources.ApplyResources(this.toolStripPosition, "toolStripPosition");
            this.toolStripPosition.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripPosition.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelPositionX,
            this.toolStripTextBoxPositionX,
            this.toolStripLabelPositionXUnit,
            this.toolStripSeparator26,
            this.toolStripLabelPositionY,
            this.toolStripTextBoxPositionY,
            this.toolStripLabelPositionYUnit,
            this.toolStripSeparator27,
            this.toolStripButtonAlignLeft,
            this.toolStripButtonAlignRight,
            this.toolStripButtonAlignCenter,
            this.toolStripButtonAlignHorizontalEven,
            this.toolStripSeparator13,
            this.toolStripButtonAlignTop,
            this.toolStripButtonAlignBottom,
            this.toolStripButtonAlignMiddle,
            this.toolStripButtonAlignVerticalEven,
            this.toolStripSeparator16,
            this.toolStripButtonRotate});
            this.toolStripPosition.Name = "toolStripPosition";
            // 
            // toolStripLabelPositionX
            // 
            this.toolStripLabelPositionX.Name = "toolStripLabelPositionX";
            resources.ApplyResources(this.toolStripLabelPositionX, "toolStripLabelPositionX");
            // 
            // toolStripTextBoxPositionX
            // 
            resources.ApplyResources(this.toolStripTextBoxPositionX, "toolStripTextBoxPositionX");
            this.toolStripTextBoxPositionX.Name = "toolStripTextBoxPositionX";
            this.toolStripTextBoxPositionX.Enter += new System.EventHandler(this.toolStripTextBoxPosition_Enter);
            this.toolStripTextBoxPositionX.Leave += new System.EventHandler(this.toolStripTextBoxPosition_Leave);
            this.toolStripTextBoxPositionX.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxPosition_KeyDown);
            // 
            // toolStripLabelPositionXUnit
            // 
            this.toolStripLabelPositionXUnit.Name = "toolStripLabelPositionXUnit";
            resources.ApplyResources(this.toolStripLabelPositionXUnit, "toolStripLabelPositionXUnit");
            // 
            // toolStripSeparator26
            // 
            this.toolStripSeparator26.Name = "toolStripSeparator26";
            resources.ApplyResources(this.toolStripSeparator26, "toolStripSeparator26");
            // 
            // toolStripLabelPositionY
            // 
            this.toolStripLabelPositionY.Name = "toolStripLabelPositionY";
            resources.ApplyResources(this.toolStripLabelPositionY, "toolStripLabelPositionY");
            // 
            // toolStripTextBoxPositionY
            // 
            resources.ApplyResources(this.toolStripTextBoxPositionY, "toolStripTextBoxPositionY");
            this.toolStripTextBoxPositionY.Name = "toolStripTextBoxPositionY";
            this.toolStripTextBoxPositionY.Enter += new System.EventHandler(this.toolStripTextBoxPosition_Enter);
            this.toolStripTextBoxPositionY.Leave += new System.EventHandler(this.toolStripTextBoxPosition_Leave);
            this.toolStripTextBoxPositionY.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripTextBoxPosition_KeyDown);
            // 
            // toolStripLabelPositionYUnit
            // 
            this.toolStripLabelPositionYUnit.Name = "toolStripLabelPositionYUnit";
            resources.ApplyResources(this.toolStripLabelPositionYUnit, "toolStripLabelPositionYUnit");
            // 
            // toolStripSeparator27
            // 
            this.toolStripSeparator27.Name = "toolStripSeparator27";
            resources.ApplyResources(this.toolStripSeparator27, "toolStripSeparator27");
            // 
            // toolStripButtonAlignLeft
            // 
            this.toolStripButtonAlignLeft.AutoToolTip = false;
            this.toolStripButtonAlignLeft.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignLeft.Image = global::SylaRio.Properties.Resources.ToolLocateLeft;
            resources.ApplyResources(this.toolStripButtonAlignLeft, "toolStripButtonAlignLeft");
            this.toolStripButtonAlignLeft.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignLeft.Name = "toolStripButtonAlignLeft";
            this.toolStripButtonAlignLeft.Click += new System.EventHandler(this.AlignLeft_Click);
            // 
            // toolStripButtonAlignRight
            // 
            this.toolStripButtonAlignRight.AutoToolTip = false;
            this.toolStripButtonAlignRight.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignRight.Image = global::SylaRio.Properties.Resources.ToolLocateRight;
            resources.ApplyResources(this.toolStripButtonAlignRight, "toolStripButtonAlignRight");
            this.toolStripButtonAlignRight.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignRight.Name = "toolStripButtonAlignRight";
            this.toolStripButtonAlignRight.Click += new System.EventHandler(this.AlignRight_Click);
            // 
            // toolStripButtonAlignCenter
            // 
            this.toolStripButtonAlignCenter.AutoToolTip = false;
            this.toolStripButtonAlignCenter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignCenter.Image = global::SylaRio.Properties.Resources.ToolLocateCenter;
            resources.ApplyResources(this.toolStripButtonAlignCenter, "toolStripButtonAlignCenter");
            this.toolStripButtonAlignCenter.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignCenter.Name = "toolStripButtonAlignCenter";
            this.toolStripButtonAlignCenter.Click += new System.EventHandler(this.AlignCenter_Click);
            // 
            // toolStripButtonAlignHorizontalEven
            // 
            this.toolStripButtonAlignHorizontalEven.AutoToolTip = false;
            this.toolStripButtonAlignHorizontalEven.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignHorizontalEven.Image = global::SylaRio.Properties.Resources.ToolLocateHEven;
            resources.ApplyResources(this.toolStripButtonAlignHorizontalEven, "toolStripButtonAlignHorizontalEven");
            this.toolStripButtonAlignHorizontalEven.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignHorizontalEven.Name = "toolStripButtonAlignHorizontalEven";
            this.toolStripButtonAlignHorizontalEven.Click += new System.EventHandler(this.AlignHorizontalEven_Click);
            // 
            // toolStripSeparator13
            // 
            this.toolStripSeparator13.Name = "toolStripSeparator13";
            resources.ApplyResources(this.toolStripSeparator13, "toolStripSeparator13");
            // 
            // toolStripButtonAlignTop
            // 
            this.toolStripButtonAlignTop.AutoToolTip = false;
            this.toolStripButtonAlignTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignTop.Image = global::SylaRio.Properties.Resources.ToolLocateTop;
            resources.ApplyResources(this.toolStripButtonAlignTop, "toolStripButtonAlignTop");
            this.toolStripButtonAlignTop.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignTop.Name = "toolStripButtonAlignTop";
            this.toolStripButtonAlignTop.Click += new System.EventHandler(this.AlignTop_Click);
            // 
            // toolStripButtonAlignBottom
            // 
            this.toolStripButtonAlignBottom.AutoToolTip = false;
            this.toolStripButtonAlignBottom.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignBottom.Image = global::SylaRio.Properties.Resources.ToolLocateBottom;
            resources.ApplyResources(this.toolStripButtonAlignBottom, "toolStripButtonAlignBottom");
            this.toolStripButtonAlignBottom.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignBottom.Name = "toolStripButtonAlignBottom";
            this.toolStripButtonAlignBottom.Click += new System.EventHandler(this.AlignBottom_Click);
            // 
            // toolStripButtonAlignMiddle
            // 
            this.toolStripButtonAlignMiddle.AutoToolTip = false;
            this.toolStripButtonAlignMiddle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignMiddle.Image = global::SylaRio.Properties.Resources.ToolLocateMiddle;
            resources.ApplyResources(this.toolStripButtonAlignMiddle, "toolStripButtonAlignMiddle");
            this.toolStripButtonAlignMiddle.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignMiddle.Name = "toolStripButtonAlignMiddle";
            this.toolStripButtonAlignMiddle.Click += new System.EventHandler(this.AlignMiddle_Click);
            // 
            // toolStripButtonAlignVerticalEven
            // 
            this.toolStripButtonAlignVerticalEven.AutoToolTip = false;
            this.toolStripButtonAlignVerticalEven.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAlignVerticalEven.Image = global::SylaRio.Properties.Resources.ToolLocateVEven;
            resources.ApplyResources(this.toolStripButtonAlignVerticalEven, "toolStripButtonAlignVerticalEven");
            this.toolStripButtonAlignVerticalEven.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonAlignVerticalEven.Name = "toolStripButtonAlignVerticalEven";
            this.toolStripButtonAlignVerticalEven.Click += new System.EventHandler(this.AlignVerticalEven_Click);
            // 
            // toolStripSeparator16
            // 
            this.toolStripSeparator16.Name = "toolStripSeparator16";
            resources.ApplyResources(this.toolStripSeparator16, "toolStripSeparator16");
            // 
            // toolStripButtonRotate
            // 
            this.toolStripButtonRotate.AutoToolTip = false;
            this.toolStripButtonRotate.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonRotate.Image = global::SylaRio.Properties.Resources.ToolRotate;
            resources.ApplyResources(this.toolStripButtonRotate, "toolStripButtonRotate");
            this.toolStripButtonRotate.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonRotate.Name = "toolStripButtonRotate";
            this.toolStripButtonRotate.Click += new System.EventHandler(this.Rotate_Click);
            // 
            // toolStripPanelTop
            // 
            this.toolStripPanelTop.Controls.Add(this.menuStripMain);
            this.toolStripPanelTop.Controls.Add(this.toolStripStandard);
            this.toolStripPanelTop.Controls.Add(this.toolStripFont);
            this.toolStripPanelTop.Controls.Add(this.toolStripLayoutView);
            this.toolStripPanelTop.Controls.Add(this.toolStripFaceAndJustification);
            this.toolStripPanelTop.Controls.Add(this.toolStripPosition);
            resources.ApplyResources(this.toolStripPanelTop, "toolStripPanelTop");
            this.toolStripPanelTop.Name = "toolStripPanelTop";
            this.toolStripPanelTop.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanelTop.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // toolStripFont
            // 
            resources.ApplyResources(this.toolStripFont, "toolStripFont");
            this.toolStripFont.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripComboBoxFont,
            this.toolStripLabelFontHeignt,
            this.toolStripComboBoxFontHeight,
            this.toolStripLabelFontHeightUnit,
            this.toolStripLabelFontWidth,
            this.toolStripComboBoxFontWidth,
            this.toolStripLabelFontWidthUnit});
            this.toolStripFont.Name = "toolStripFont";
            // 
            // toolStripComboBoxFont
            // 
            this.toolStripComboBoxFont.Name = "toolStripComboBoxFont";
            this.toolStripComboBoxFont.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            resources.ApplyResources(this.toolStripComboBoxFont, "toolStripComboBoxFont");
            this.toolStripComboBoxFont.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFont_SelectedIndexChanged);
            this.toolStripComboBoxFont.Enter += new System.EventHandler(this.toolStripComboBoxFont_Enter);
            this.toolStripComboBoxFont.Leave += new System.EventHandler(this.toolStripComboBoxFont_Leave);
            // 
            // toolStripLabelFontHeignt
            // 
            resources.ApplyResources(this.toolStripLabelFontHeignt, "toolStripLabelFontHeignt");
            this.toolStripLabelFontHeignt.Name = "toolStripLabelFontHeignt";
            // 
            // toolStripComboBoxFontHeight
            // 
            resources.ApplyResources(this.toolStripComboBoxFontHeight, "toolStripComboBoxFontHeight");
            this.toolStripComboBoxFontHeight.Name = "toolStripComboBoxFontHeight";
            this.toolStripComboBoxFontHeight.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFontHeight_SelectedIndexChanged);
            this.toolStripComboBoxFontHeight.Enter += new System.EventHandler(this.toolStripComboBoxFontHeight_Enter);
            this.toolStripComboBoxFontHeight.Leave += new System.EventHandler(this.toolStripComboBoxFontHeight_Leave);
            this.toolStripComboBoxFontHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripComboBoxFontHeight_KeyDown);
            // 
            // toolStripLabelFontHeightUnit
            // 
            resources.ApplyResources(this.toolStripLabelFontHeightUnit, "toolStripLabelFontHeightUnit");
            this.toolStripLabelFontHeightUnit.Name = "toolStripLabelFontHeightUnit";
            this.toolStripLabelFontHeightUnit.Padding = new System.Windows.Forms.Padding(0, 0, 6, 0);
            // 
            // toolStripLabelFontWidth
            // 
            resources.ApplyResources(this.toolStripLabelFontWidth, "toolStripLabelFontWidth");
            this.toolStripLabelFontWidth.Name = "toolStripLabelFontWidth";
            // 
            // toolStripComboBoxFontWidth
            // 
            resources.ApplyResources(this.toolStripComboBoxFontWidth, "toolStripComboBoxFontWidth");
            this.toolStripComboBoxFontWidth.Name = "toolStripComboBoxFontWidth";
            this.toolStripComboBoxFontWidth.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxFontWidth_SelectedIndexChanged);
            this.toolStripComboBoxFontWidth.Enter += new System.EventHandler(this.toolStripComboBoxFontWidth_Enter);
            this.toolStripComboBoxFontWidth.Leave += new System.EventHandler(this.toolStripComboBoxFontWidth_Leave);
            this.toolStripComboBoxFontWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripComboBoxFontWidth_KeyDown);
            // 
            // toolStripLabelFontWidthUnit
            // 
            resources.ApplyResources(this.toolStripLabelFontWidthUnit, "toolStripLabelFontWidthUnit");
            this.toolStripLabelFontWidthUnit.Name = "toolStripLabelFontWidthUnit";
            this.toolStripLabelFontWidthUnit.Padding = new System.Windows.Forms.Padding(0, 0, 3, 0);
            // 
            // toolStripPanelBottom
            // 
            this.toolStripPanelBottom.Controls.Add(this.statusStrip);
            resources.ApplyResources(this.toolStripPanelBottom, "toolStripPanelBottom");
            this.toolStripPanelBottom.Name = "toolStripPanelBottom";
            this.toolStripPanelBottom.Orientation = System.Windows.Forms.Orientation.Horizontal;
            this.toolStripPanelBottom.RowMargin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            // 
            // toolStripPanelLeft
            // 
            this.toolStripPanelLeft.Controls.Add(this.toolStripLayoutObject);
            resources.ApplyResources(this.toolStripPanelLeft, "toolStripPanelLeft");
            this.toolStripPanelLeft.Name = "toolStripPanelLeft";
            this.toolStripPanelLeft.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.toolStripPanelLeft.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            // 
            // toolStripPanelRight
            // 
            resources.ApplyResources(this.toolStripPanelRight, "toolStripPanelRight");
            this.toolStripPanelRight.Name = "toolStripPanelRight";
            this.toolStripPanelRight.Orientation = System.Windows.Forms.Orientation.Vertical;
            this.toolStripPanelRight.RowMargin = new System.Windows.Forms.Padding(0, 3, 0, 0);
            // 
            // dockPanel
            // 
            this.dockPanel.ActiveAutoHideContent = null;
            resources.ApplyResources(this.dockPanel, "dockPanel");
            this.dockPanel.DocumentStyle = global::WeifenLuo.WinFormsUI.Docking.DocumentStyle.SystemMdi;
            this.dockPanel.Name = "dockPanel";
            // 
            // MdiMainFrame
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dockPanel);
            this.Controls.Add(this.toolStripPanelRight);
            this.Controls.Add(this.toolStripPanelLeft);
            this.Controls.Add(this.toolStripPanelBottom);
            this.Controls.Add(this.toolStripPanelTop);
            this.IsMdiContainer = true;
            this.KeyPreview = true;
            this.MainMenuStrip = this.menuStripMain;
            this.Name = "MdiMainFrame";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Activated += new System.EventHandler(this.MdiMainFrame_Activated);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MdiMainFrame_FormClosing);
            this.Load += new System.EventHandler(this.MdiMainFrame_Load);
            this.MdiChildActivate += new System.EventHandler(this.MdiMainFrame_MdiChildActivate);
            this.Resize += new System.EventHandler(this.MdiMainFrame_Resize);
            this.menuStripMain.ResumeLayout(false);
            this.menuStripMain.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.toolStripStandard.ResumeLayout(false);
            this.toolStripStandard.PerformLayout();
            this.toolStripLayoutObject.ResumeLayout(false);
            this.toolStripLayoutObject.PerformLayout();
            this.toolStripFaceAndJustification.ResumeLayout(false);
            this.toolStripFaceAndJustification.PerformLayout();
            this.toolStripLayoutView.ResumeLayout(false);
            this.toolStripLayoutView.PerformLayout();
            this.toolStripPosition.ResumeLayout(false);
            this.toolStripPosition.PerformLayout();
            this.toolStripPanelTop.ResumeLayout(false);
            this.toolStripPanelTop.PerformLayout();
            this.toolStripFont.ResumeLayout(false);
            this.toolStripFont.PerformLayout();
            this.toolStripPanelBottom.ResumeLayout(false);
            this.toolStripPanelBottom.PerformLayout();
            this.toolStripPanelLeft.ResumeLayout(false);
            this.toolStripPanelLeft.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
