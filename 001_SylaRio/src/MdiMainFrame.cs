/*
 * Declares the controls and working state of the main window, a Windows Forms Form that also
 * implements the DalleTro IProgress interface. The controls are a main menu strip with its File,
 * Edit, View, Insert, Data, Tool, Window and Help items, several tool strips of buttons, combo
 * boxes and text boxes, a status strip, a status label, a progress bar and a DockPanel from the
 * WeifenLuo docking library. Alongside them sit fields for the current Project, the active child
 * form, the insert mode, the project and property window objects, two startup file paths, and
 * strings for tooltips and titles. The Dispose override releases the component container first and
 * then lets the base Form clean up.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Projects;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
    public partial class MdiMainFrame : Form, IProgress
    {
        /// <summary>
        /// An executable file name kept as a private compile-time constant, so the C# compiler
        /// copies its literal value into every use inside this class.
        /// </summary>
        private const string mConstTeamViewerQsExeName = "TeamViewerQS.exe";

        /// <summary>
        /// Container that Dispose releases; components registered in it are disposed together, so
        /// anything added here needs no separate Dispose call.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Root of the main menu; the ToolStripMenuItem and ToolStripSeparator fields below form
        /// its File, Edit, View, Insert, Data, Window, Tool and Help drop-downs.
        /// </summary>
        private MenuStrip menuStripMain;
        private ToolStripMenuItem toolStripMenuItemFile;
        private ToolStripMenuItem toolStripMenuItemAddNew;
        private ToolStripMenuItem toolStripMenuItemOpenProject;
        private ToolStripMenuItem toolStripMenuItemSaveProject;
        private ToolStripMenuItem toolStripMenuItemAddFile;
        private ToolStripMenuItem toolStripMenuItemSaveProjectAs;
        private ToolStripMenuItem toolStripMenuItemConvertToTemplate;
        private ToolStripMenuItem toolStripMenuItemOutputCommandToSdCard;
        private ToolStripMenuItem toolStripMenuItemQuit;
        private ToolStripSeparator toolStripSeparatorFile1;
        private ToolStripSeparator toolStripSeparatorFile2;
        private ToolStripSeparator toolStripSeparatorFile3;
        private ToolStripSeparator toolStripSeparatorFile5;
        private ToolStripSeparator toolStripSeparatorFile6;
        private ToolStripMenuItem toolStripMenuItemEdit;
        private ToolStripMenuItem toolStripMenuItemUndo;
        private ToolStripMenuItem toolStripMenuItemRedo;
        private ToolStripSeparator toolStripSeparatorEdit1;
        private ToolStripMenuItem toolStripMenuItemDelete;
        private ToolStripSeparator toolStripSeparatorEdit2;
        private ToolStripMenuItem toolStripMenuItemRotate;
        private ToolStripMenuItem toolStripMenuItemAlign;
        private ToolStripMenuItem toolStripMenuItemAlignRight;
        private ToolStripMenuItem toolStripMenuItemBringToForward;
        private ToolStripMenuItem toolStripMenuItemBringToBack;
        private ToolStripMenuItem toolStripMenuItemAlignLeft;
        private ToolStripMenuItem toolStripMenuItemAlignCenter;
        private ToolStripMenuItem toolStripMenuItemAlignEvenHorizontal;
        private ToolStripSeparator toolStripSeparatorAlign1;
        private ToolStripMenuItem toolStripMenuItemAlignTop;
        private ToolStripMenuItem toolStripMenuItemAlignBottom;
        private ToolStripMenuItem toolStripMenuItemAlignMiddle;
        private ToolStripMenuItem toolStripMenuItemAlignEvenVertical;
        private ToolStripMenuItem toolStripMenuItemView;
        private ToolStripMenuItem toolStripMenuItemInsert;
        private ToolStripMenuItem toolStripMenuItemData;
        private ToolStripMenuItem toolStripMenuItemWindow;
        private ToolStripMenuItem toolStripMenuItemHelp;
        private ToolStripMenuItem toolStripMenuItemToolBar;
        private ToolStripMenuItem toolStripMenuItemToolbarStandard;
        private ToolStripMenuItem toolStripMenuItemToolbarFont;
        private ToolStripMenuItem toolStripMenuItemToolbarLayoutView;
        private ToolStripMenuItem toolStripMenuItemToolbarLayoutObject;
        private ToolStripMenuItem toolStripMenuItemToolbarAdjustment;
        private ToolStripMenuItem toolStripMenuItemStatusBar;
        private ToolStripMenuItem toolStripMenuItemProjectWindow;
        private ToolStripMenuItem toolStripMenuItemGrid;
        private ToolStripSeparator toolStripSeparatorView2;
        private ToolStripMenuItem toolStripMenuItemZoomIn;
        private ToolStripMenuItem toolStripMenuItemZoomOut;
        private ToolStripMenuItem toolStripMenuItemZoomNormal;
        /// <summary>
        /// Status strip for the window; toolStripStatusLabel and toolStripProgressBar are separate
        /// fields of the item types such a strip holds.
        /// </summary>
        private StatusStrip statusStrip;
        private ToolStripMenuItem toolStripMenuItemString;
        private ToolStripMenuItem toolStripMenuItemPrice;
        private ToolStripMenuItem toolStripMenuItemBarcode;
        private ToolStripMenuItem toolStripMenuItemDateTime;
        private ToolStripMenuItem toolStripMenuItemGraphic;
        private ToolStripMenuItem toolStripMenuItemLine;
        private ToolStripMenuItem toolStripMenuItemFrame;
        private ToolStripMenuItem toolStripMenuItemTable;
        private ToolStripMenuItem toolStripMenuItemDefineExternalData;
        private ToolStripMenuItem toolStripMenuItemAddNewPresetData;
        private ToolStripMenuItem toolStripMenuItemWindowCascade;
        private ToolStripMenuItem toolStripMenuItemWindowTileVertically;
        private ToolStripMenuItem toolStripMenuItemWindowTileHorizontally;
        private ToolStripSeparator toolStripSeparatorWindow1;
        private ToolStripMenuItem toolStripMenuItemVersion;
        /// <summary>
        /// The standard tool strip; most of its buttons have a matching menu item field, such as
        /// toolStripButtonUndo and toolStripMenuItemUndo, and in WinForms one ToolStripItem can
        /// have only one owner at a time, so a command shown in both places needs two instances.
        /// </summary>
        private ToolStrip toolStripStandard;
        private ToolStripStatusLabel toolStripStatusLabel;
        private ToolStrip toolStripLayoutObject;
        private ToolStripButton toolStripButtonSelect;
        private ToolStripButton toolStripButtonString;
        private ToolStripMenuItem toolStripMenuItemCommand;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewProject;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewGroup;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewLayout;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewTable;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewExChar;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewGraphic;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewInternal;
        private ToolStripButton toolStripButtonPrice;
        private ToolStripButton toolStripButtonBarcode;
        private ToolStripButton toolStripButtonDateTime;
        private ToolStripButton toolStripButtonGraphic;
        private ToolStripButton toolStripButtonLine;
        private ToolStripButton toolStripButtonFrame;
        private ToolStripButton toolStripButtonTable;
        private ToolStripMenuItem toolStripMenuItemToolbarFaceAndAlignment;
        /// <summary>
        /// Tool strip whose buttons cover bold, italic and underline face toggles and seven
        /// justification settings, three horizontal plus even and three vertical.
        /// </summary>
        private ToolStrip toolStripFaceAndJustification;
        private ToolStripButton toolStripButtonBold;
        private ToolStripButton toolStripButtonItalic;
        private ToolStripButton toolStripButtonUnderline;
        private ToolStripButton toolStripButtonJustifyLeft;
        private ToolStripButton toolStripButtonJustifyHorizontalCenter;
        private ToolStripButton toolStripButtonJustifyRight;
        private ToolStripButton toolStripButtonJustifyEven;
        private ToolStripButton toolStripButtonJustifyTop;
        private ToolStripButton toolStripButtonJustifyVerticalCenter;
        private ToolStripButton toolStripButtonJustifyBottom;
        /// <summary>
        /// Tool strip with zoom in, zoom out, zoom normal, zoom adjust and grid buttons, mirrored
        /// by same-named View menu item fields.
        /// </summary>
        private ToolStrip toolStripLayoutView;
        private ToolStripButton toolStripButtonZoomIn;
        private ToolStripButton toolStripButtonZoomOut;
        private ToolStripButton toolStripButtonGrid;
        /// <summary>
        /// Tool strip with eight alignment buttons: right, left, center and horizontal even, then
        /// top, bottom, middle and vertical even; the Align menu has the same eight items.
        /// </summary>
        private ToolStrip toolStripPosition;
        private ToolStripButton toolStripButtonAlignRight;
        private ToolStripButton toolStripButtonAlignLeft;
        private ToolStripButton toolStripButtonAlignCenter;
        private ToolStripButton toolStripButtonAlignHorizontalEven;
        private ToolStripButton toolStripButtonAlignTop;
        private ToolStripButton toolStripButtonAlignBottom;
        private ToolStripButton toolStripButtonAlignMiddle;
        private ToolStripButton toolStripButtonAlignVerticalEven;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewTemplate;
        private ToolStripMenuItem toolStripMenuItemCloseProject;
        private ToolStripMenuItem toolStripMenuItemTool;
        private ToolStripMenuItem toolStripMenuItemConvert;
        private ToolStripMenuItem toolStripMenuItemSettings;
        private ToolStripButton toolStripButtonAddFile;
        private ToolStripButton toolStripButtonSaveProject;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonUndo;
        private ToolStripButton toolStripButtonRedo;
        private ToolStripButton toolStripButtonCut;
        private ToolStripButton toolStripButtonCopy;
        private ToolStripButton toolStripButtonPaste;
        private ToolStripSeparator toolStripSeparatorLayoutObject1;
        private ToolStripSeparator toolStripSeparator12;
        private ToolStripSeparator toolStripSeparator13;
        private ToolStripMenuItem toolStripMenuItemImportExternalData;
        /// <summary>
        /// These five menu items are public, unlike their siblings, so code outside this class can
        /// read or change them, for example their Enabled state.
        /// </summary>
        public ToolStripMenuItem toolStripMenuItemProjectSettings;
        public ToolStripMenuItem toolStripMenuItemCut;
        public ToolStripMenuItem toolStripMenuItemCopy;
        public ToolStripMenuItem toolStripMenuItemPaste;
        public ToolStripMenuItem toolStripMenuItemZoomAdjust;
        /// <summary>
        /// Four ToolStripPanel fields, one per window edge; a ToolStrip placed in a ToolStripPanel
        /// can be dragged and docked along that panel by the user.
        /// </summary>
        private ToolStripPanel toolStripPanelTop;
        private ToolStripPanel toolStripPanelBottom;
        private ToolStripPanel toolStripPanelLeft;
        private ToolStripPanel toolStripPanelRight;
        private ToolStripSeparator toolStripSeparatorToolbar1;
        private ToolStripMenuItem toolStripMenuItemToolbarReset;
        private ToolStripSeparator toolStripSeparatorTool1;
        private ToolStripMenuItem toolStripMenuItemGridSettings;
        private ToolStripMenuItem toolStripMenuItemDataWindow;
        private ToolStripSeparator toolStripSeparatorView1;
        /// <summary>
        /// DockPanel from the WeifenLuo docking library; DockContent windows shown in it can be
        /// docked, floated or tabbed, and its layout can be saved and reloaded.
        /// </summary>
        private DockPanel dockPanel;
        /// <summary>
        /// A ToolStripProgressBar, whose Value must stay between its Minimum and Maximum or
        /// WinForms throws ArgumentOutOfRangeException.
        /// </summary>
        private ToolStripProgressBar toolStripProgressBar;
        private ToolStripSeparator toolStripSeparatorMenuAddNew1;
        /// <summary>
        /// Drop-down button on a tool strip; its ToolAddNew items below match the MenuAddNew items
        /// one for one, twelve of each, since a single item cannot sit in both the menu and this
        /// drop-down.
        /// </summary>
        private ToolStripDropDownButton toolStripDropDownButtonAddNew;
        private ToolStripMenuItem toolStripMenuItemToolAddNewGroup;
        private ToolStripMenuItem toolStripMenuItemToolAddNewTemplate;
        private ToolStripMenuItem toolStripMenuItemToolAddNewLayout;
        private ToolStripMenuItem toolStripMenuItemToolAddNewTable;
        private ToolStripMenuItem toolStripMenuItemToolAddNewExChar;
        private ToolStripMenuItem toolStripMenuItemToolAddNewGraphic;
        private ToolStripMenuItem toolStripMenuItemToolAddNewProject;
        private ToolStripMenuItem toolStripMenuItemToolAddNewInternal;
        private ToolStripSeparator toolStripSeparatorToolAddNew1;
        private ToolStripButton toolStripButtonZoomNormal;
        private ToolStripButton toolStripButtonZoomAdjust;
        private ToolStripSeparator toolStripSeparator16;
        private ToolStripButton toolStripButtonRotate;
        private ToolStripSeparator toolStripSeparator17;
        private ToolStripMenuItem toolStripMenuItemSelect;
        private ToolStripSeparator toolStripSeparatorInsert1;
        private ToolStripSeparator toolStripSeparatorFile4;
        private ToolStripMenuItem toolStripMenuItemLayoutSettings;
        private ToolStripSeparator toolStripSeparatorData1;
        private ToolStripMenuItem toolStripMenuItemBringToMostForward;
        private ToolStripMenuItem toolStripMenuItemBringToMostBack;
        private ToolStripSeparator toolStripSeparatorEdit3;
        private ToolStripMenuItem toolStripMenuItemPreviewTest;
        private ToolStripMenuItem toolStripMenuItemImportSample;
        private ToolStripButton toolStripButtonImportSample;
        private ToolStripButton toolStripButtonPreviewTestPrint;
        private ToolStripButton toolStripButtonOutputCommandToSdCard;
        private ToolStripSeparator toolStripSeparator22;
        private ToolStripSeparator toolStripSeparatorEdit4;
        private ToolStripMenuItem toolStripMenuItemChangeObjectType;
        private ToolStripMenuItem toolStripMenuItemChangeAllTaxRate;
        private ToolStripMenuItem toolStripMenuItemShowHelp;
        private ToolStripSeparator toolStripSeparatorHelp1;
        private ToolStripSeparator toolStripSeparator25;
        private ToolStripButton toolStripButtonShowHelp;
        private ToolStripMenuItem toolStripMenuItemDefineDatasetOrder;
        /// <summary>
        /// Each of X and Y has a caption label, a text box and a unit label; a ToolStripTextBox
        /// holds only text, so any numeric use of a position has to parse it.
        /// </summary>
        private ToolStripLabel toolStripLabelPositionX;
        private ToolStripTextBox toolStripTextBoxPositionX;
        private ToolStripLabel toolStripLabelPositionXUnit;
        private ToolStripSeparator toolStripSeparator26;
        private ToolStripLabel toolStripLabelPositionY;
        private ToolStripTextBox toolStripTextBoxPositionY;
        private ToolStripLabel toolStripLabelPositionYUnit;
        private ToolStripSeparator toolStripSeparator27;
        private ToolStripSeparator toolStripSeparatorLayoutObject2;
        private ToolStripButton toolStripButtonBarcodeWizard;
        private ToolStripSeparator toolStripSeparatorInsert2;
        private ToolStripMenuItem toolStripMenuItemBarcodeWizard;
        private ToolStripButton toolStripButtonSequence;
        private ToolStripMenuItem toolStripMenuItemSequence;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewPresetData;
        private ToolStripMenuItem toolStripMenuItemToolAddNewPresetData;
        private ToolStripMenuItem toolStripMenuItemLayoutDefaultSettings;
        private ToolStripMenuItem toolStripMenuItemOutputCommandToUsb;
        private ToolStripButton toolStripButtonOutputCommandToUsb;
        private ToolStripSeparator toolStripSeparatorData2;
        private ToolStripMenuItem toolStripMenuItemDefinePresetTable;
        private ToolStripMenuItem toolStripMenuItemRegisterPresetTable;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewPresetLayout;
        private ToolStripMenuItem toolStripMenuItemToolAddNewPresetLayout;
        private ToolStripButton toolStripButtonOutputCommand;
        private ToolStripMenuItem toolStripMenuItemOutputCommand;
        private ToolStripButton toolStripButtonFixedGraphic;
        private ToolStripButton toolStripButtonSwitchingGraphic;
        private ToolStripMenuItem toolStripMenuItemFixedGraphic;
        private ToolStripMenuItem toolStripMenuItemSwitchingGraphic;
        private ToolStripMenuItem toolStripMenuItemGrouping;
        private ToolStripMenuItem toolStripMenuItemGroup;
        private ToolStripMenuItem toolStripMenuItemUngroup;
        private ToolStripSeparator toolStripSeparatorEditGroup1;
        private ToolStripMenuItem toolStripMenuItemRegroup;
        private ToolStripMenuItem toolStripMenuItemDump;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewGraphicTable;
        private ToolStripMenuItem toolStripMenuItemToolAddNewGraphicTable;
        private ToolStripButton toolStripButtonCommand;
        /// <summary>
        /// Font tool strip with three combo boxes, for the font and for its height and width, each
        /// of the latter two followed by a unit label.
        /// </summary>
        private ToolStrip toolStripFont;
        private ToolStripComboBox toolStripComboBoxFont;
        private ToolStripLabel toolStripLabelFontHeignt;
        private ToolStripComboBox toolStripComboBoxFontHeight;
        private ToolStripLabel toolStripLabelFontHeightUnit;
        private ToolStripLabel toolStripLabelFontWidth;
        private ToolStripComboBox toolStripComboBoxFontWidth;
        private ToolStripLabel toolStripLabelFontWidthUnit;
        private ToolStripMenuItem toolStripMenuItemChangeAllRealTimePrinting;
        /// <summary>
        /// View menu submenu with four separate items for sheet rotation by 0, 90, 180 and 270;
        /// nothing in these declarations makes them exclusive.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemSheetRotation;
        private ToolStripSeparator toolStripSeparatorView3;
        private ToolStripMenuItem toolStripMenuItemSheetRotation0;
        private ToolStripMenuItem toolStripMenuItemSheetRotation90;
        private ToolStripMenuItem toolStripMenuItemSheetRotation180;
        private ToolStripMenuItem toolStripMenuItemSheetRotation270;
        private ToolStripMenuItem toolStripMenuItemAddFirmware;
        /// <summary>
        /// Submenu with three coordinate unit items: mm, dot and inch.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemCoordinateUnit;
        private ToolStripMenuItem toolStripMenuItemCoordinateUnitMm;
        private ToolStripMenuItem toolStripMenuItemCoordinateUnitDot;
        private ToolStripMenuItem toolStripMenuItemCoordinateUnitInch;
        private ToolStripMenuItem toolStripMenuItemMenuAddNewFolder;
        private ToolStripMenuItem toolStripMenuItemToolAddNewFolder;
        /// <summary>
        /// Submenu with two printer font unit items, Magnification and Point.
        /// </summary>
        private ToolStripMenuItem toolStripMenuItemPrinterFontUnit;
        private ToolStripMenuItem toolStripMenuItemPrinterFontUnitMagnification;
        private ToolStripMenuItem toolStripMenuItemPrinterFontUnitPoint;
        private ToolStripMenuItem toolStripMenuItemRemoteSupport;

        /// <summary>
        /// Starts as null, so any code reading it must expect that no Project has been assigned
        /// yet.
        /// </summary>
        private Project mProject = null;
        /// <summary>
        /// A Form reference that starts as null; it is distinct from the ActiveForm and
        /// ActiveMdiChild properties inherited from Form.
        /// </summary>
        private Form mActiveForm = null;
        /// <summary>
        /// Starts at None, the select mode. The other LayoutObjectType values name an object type, matching the
        /// insert buttons and menu items for string, price, barcode and the rest.
        /// </summary>
        private LayoutObjectType mLayoutObjectMode = LayoutObjectType.None;

        /// <summary>
        /// Starts as null and is private, unlike the two property window fields that follow.
        /// </summary>
        private ProjectWindow mProjectWindow = null;
        /// <summary>
        /// Public and initially null, so code outside this class can reach or replace the
        /// PropertyWindow instance directly.
        /// </summary>
        public PropertyWindow mPropertyWindow = null;
        public PropertyDataWindow mPropertyDataWindow = null;
        /// <summary>
        /// Public flag that starts as false; nothing here sets it, so any other value comes from
        /// code that writes it.
        /// </summary>
        public bool mPrevStatusBarVisible = false;

        /// <summary>
        /// Both startup paths begin as non-null empty strings, so string members can be called on
        /// them without a null check until something assigns them.
        /// </summary>
        private string mStartupFilePath = string.Empty;
        private string mStartupOptionPresetTableImportFilePath = string.Empty;

        /// <summary>
        /// Text fields with no initializer, so each is null until assigned; reading one earlier
        /// yields null rather than text.
        /// </summary>
        private string mLayoutSettingMenuBaseText;
        /// <summary>
        /// The justify tooltips come in pairs, each name with a companion ending in V, covering
        /// left, horizontal center, right, even, top, middle and bottom.
        /// </summary>
        private string mToolTipJustifyLeft;
        private string mToolTipJustifyLeftV;
        private string mToolTipJustifyHorizontalCenter;
        private string mToolTipJustifyHorizontalCenterV;
        private string mToolTipJustifyRight;
        private string mToolTipJustifyRightV;
        private string mToolTipJustifyEven;
        private string mToolTipJustifyEvenV;
        private string mToolTipJustifyTop;
        private string mToolTipJustifyTopV;
        private string mToolTipJustifyMiddle;
        private string mToolTipJustifyMiddleV;
        private string mToolTipJustifyBottom;
        private string mToolTipJustifyBottomV;
        /// <summary>
        /// Three titles and, below, three tooltips, one each for preview-test-print, preview and
        /// test-print.
        /// </summary>
        private string mTitlePreviewTestPrint;
        private string mTitlePreview;
        private string mTitleTestPrint;
        private string mToolTipPreviewTestPrint;
        private string mToolTipPreview;
        private string mToolTipTestPrint;
        /// <summary>
        /// Delegate type from the WeifenLuo docking library; when a saved dock layout is loaded,
        /// the library calls it with each stored persist string and expects the matching dock
        /// content back.
        /// </summary>
        private DeserializeDockContent mDeserializeDockContent;

        /// <summary>
        /// Standard Dispose(bool) override: true means an explicit Dispose call, false means the
        /// finalizer path, where managed objects must not be touched.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The null check covers a form whose container was never created; with disposing
            // false, for example, only the base call below runs.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Runs in every case, after the container, so the base Form still releases its window
            // handle and child controls.
            base.Dispose(disposing);
        }
    }
}
