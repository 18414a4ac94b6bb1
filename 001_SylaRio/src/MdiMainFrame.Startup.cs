/*
 * Builds the main MDI window at startup and holds the state the rest of the form works from. After
 * the designer controls exist and the docking theme is set, it splits combined resource strings
 * for the alignment and preview/test-print controls into separate texts. It then creates the
 * project, property and property-data dock windows and routes their request events to handlers on
 * this form, and finally reads the command-line file path. The form also serves as an IProgress
 * target that drives the status strip's progress bar and label. StartupFileType maps the startup
 * path to a FileType, and for an unrecognised file it reads the archive's index to build a
 * detailed error.
 */
using System;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;
using DalleTro;
using SylaRio.Events;
using SylaRio.Language;
using Util.Zip;
using SylaRio.Properties;

namespace SylaRio {
    /// <summary>
    /// The main window.
    /// </summary>
    public partial class MdiMainFrame : Form, IProgress {
        /// <summary>
        /// Order matters here. The dock-content deserializer delegate is created first, and the
        /// theme is set right after InitializeComponent. The split texts must be stored in fields
        /// before the buttons' ToolTipText and the menu Text are overwritten, because after that
        /// the combined designer text is gone. An exception thrown by StartupFileType for an
        /// unrecognised or unreadable startup file is not caught here and leaves the constructor.
        /// </summary>
        public MdiMainFrame(string[] args) {
            // This DockPanelSuite DeserializeDockContent delegate maps each persist string in a
            // saved dock layout back to a dock window. Building it before InitializeComponent
            // makes GetContentFromPersistString available from the very start.
            this.mDeserializeDockContent = new DeserializeDockContent(this.GetContentFromPersistString);

            this.InitializeComponent();
            // DockPanelSuite shows no DockContent until a theme is set.
            this.dockPanel.Theme = new DockPanelPlainTheme();
            this.AttachMdiClientToDocumentArea();

            this.Icon = Properties.Settings.Default.ApplicationIcon;

            this.UpdateWindowTitle();

            // No project is open at startup. The project window created below receives this null
            // as its CurrentProject, and the active form also starts as null.
            this.mProject = null;
            this.mActiveForm = null;

            // Retrieve the text of the alignment button tooltip
            // This should be divided. Because it has "VERTICAL mode<separator character>HORIZONTAL mode"
            string[] tooltipTextArray;
            // DevideToolTipString returns the parts of the designer tooltip. Index 0 goes to the
            // plain field and index 1 to the matching field ending in V. For example, a tooltip
            // made of "A", the separator and "B" gives mToolTipJustifyLeft = "A" and
            // mToolTipJustifyLeftV = "B".
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyLeft.ToolTipText);

            // A missing part becomes String.Empty rather than null. An empty array leaves both
            // fields empty, and a one-element array leaves only the V field empty.
            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyLeft = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyLeft = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyLeftV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyLeftV = String.Empty;
            }

            // The horizontal-center button follows the same two-part scheme: index 0 to the plain
            // field, index 1 to the V field.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyHorizontalCenter.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyHorizontalCenter = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyHorizontalCenter = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyHorizontalCenterV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyHorizontalCenterV = String.Empty;
            }

            // The right-justify button's two texts are split the same way.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyRight.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyRight = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyRight = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyRightV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyRightV = String.Empty;
            }

            // The even-justify button's two texts are split the same way.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyEven.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyEven = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyEven = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyEvenV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyEvenV = String.Empty;
            }

            // The top-justify button's tooltip is split the same way, and its texts land in the
            // Top fields.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyTop.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyTop = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyTop = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyTopV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyTopV = String.Empty;
            }

            // The vertical-center button's texts are stored under the Middle field names, not
            // VerticalCenter.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyVerticalCenter.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyMiddle = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyMiddle = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyMiddleV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyMiddleV = String.Empty;
            }

            // The bottom-justify button's tooltip completes the seven alignment buttons, all using
            // the same index-0 and index-1 rule.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonJustifyBottom.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipJustifyBottom = tooltipTextArray[0];
            } else {
                this.mToolTipJustifyBottom = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipJustifyBottomV = tooltipTextArray[1];
            } else {
                this.mToolTipJustifyBottomV = String.Empty;
            }

            // Each button initially shows only its index-0 text. The index-1 texts stay in the V
            // fields, and the combined designer text is overwritten here.
            this.toolStripButtonJustifyLeft.ToolTipText = this.mToolTipJustifyLeft;
            this.toolStripButtonJustifyHorizontalCenter.ToolTipText = this.mToolTipJustifyHorizontalCenter;
            this.toolStripButtonJustifyRight.ToolTipText = this.mToolTipJustifyRight;
            this.toolStripButtonJustifyEven.ToolTipText = this.mToolTipJustifyEven;
            this.toolStripButtonJustifyTop.ToolTipText = this.mToolTipJustifyTop;
            this.toolStripButtonJustifyVerticalCenter.ToolTipText = this.mToolTipJustifyMiddle;
            this.toolStripButtonJustifyBottom.ToolTipText = this.mToolTipJustifyBottom;

            // Retrieve the text of the Preview/Test print button text
            // This should be divided. Because it has "Preview Test print<separator character>Preview<separator character>Test print"
            string[] titleTextArray;
            // The menu item text is split directly on '|' into three parts: index 0 becomes the
            // combined title, index 1 the preview title and index 2 the test-print title. For
            // example, "A|B|C" gives A, B and C, while "A|B" leaves mTitleTestPrint empty. Split
            // on a non-null string always returns at least one element, so index 0 comes straight
            // from the text.
            titleTextArray = this.toolStripMenuItemPreviewTest.Text.Split(new char[] { '|' });
            if (0 < titleTextArray.Length) {
                this.mTitlePreviewTestPrint = titleTextArray[0];
            } else {
                this.mTitlePreviewTestPrint = String.Empty;
            }
            if (1 < titleTextArray.Length) {
                this.mTitlePreview = titleTextArray[1];
            } else {
                this.mTitlePreview = String.Empty;
            }
            if (2 < titleTextArray.Length) {
                this.mTitleTestPrint = titleTextArray[2];
            } else {
                this.mTitleTestPrint = String.Empty;
            }

            // The preview/test-print tooltip is split into three parts through
            // DevideToolTipString. The parts map to the combined, preview and test-print fields in
            // the same index order as the menu titles.
            tooltipTextArray = MdiMainFrame.DevideToolTipString(this.toolStripButtonPreviewTestPrint.ToolTipText);

            if (0 < tooltipTextArray.Length) {
                this.mToolTipPreviewTestPrint = tooltipTextArray[0];
            } else {
                this.mToolTipPreviewTestPrint = String.Empty;
            }

            if (1 < tooltipTextArray.Length) {
                this.mToolTipPreview = tooltipTextArray[1];
            } else {
                this.mToolTipPreview = String.Empty;
            }

            if (2 < tooltipTextArray.Length) {
                this.mToolTipTestPrint = tooltipTextArray[2];
            } else {
                this.mToolTipTestPrint = String.Empty;
            }

            // The menu item and button start with their combined index-0 texts. The preview-only
            // and test-print-only texts remain in fields.
            this.toolStripMenuItemPreviewTest.Text = this.mTitlePreviewTestPrint;
            this.toolStripButtonPreviewTestPrint.ToolTipText = this.mToolTipPreviewTestPrint;

            // The project window starts with the null project set above. Its creation, clipboard,
            // open-settings and context-menu requests are all raised as events and handled by
            // ProjectWindow_* methods on this form.
            this.mProjectWindow = new ProjectWindow();
            this.mProjectWindow.CurrentProject = this.mProject;
            // VisibleChanged and Enter use shared handlers for all three dock windows.
            // AttachEnterOnFocus receives the window twice plus the same DockContent_Enter
            // handler, just as for the property and property-data windows below.
            this.mProjectWindow.VisibleChanged += new EventHandler(this.DockContent_VisibleChanged);
            this.mProjectWindow.Enter += new EventHandler(this.DockContent_Enter);
            this.AttachEnterOnFocus(this.mProjectWindow, this.mProjectWindow, this.DockContent_Enter);
            this.mProjectWindow.SelectedObjectsChanged += new EventHandler(this.ProjectWindow_SelectedObjectsChanged);

            // Creation requests come in two forms. Some carry typed args that describe what to
            // create, such as category, layout or preset data; the rest use plain EventArgs.
            this.mProjectWindow.CreatePresetLayoutRequest += new EventHandler(this.ProjectWindow_CreatePresetLayoutRequest);
            this.mProjectWindow.CreateCategoryRequest += new EventHandler<CreateCategoryEventArgs>(this.ProjectWindow_CreateCategoryRequest);
            this.mProjectWindow.CreateGroupRequest += new EventHandler(this.ProjectWindow_CreateGroupRequest);
            this.mProjectWindow.CreateTemplateLayoutRequest += new EventHandler(this.ProjectWindow_CreateTemplateLayoutRequest);
            this.mProjectWindow.CreateLayoutRequest += new EventHandler<CreateLayoutEventArgs>(this.ProjectWindow_CreateLayoutRequest);
            this.mProjectWindow.CreatePresetDataRequest += new EventHandler<CreatePresetDataEventArgs>(this.ProjectWindow_CreatePresetDataRequest);
            this.mProjectWindow.CreateTableRequest += new EventHandler(this.ProjectWindow_CreateTableRequest);
            this.mProjectWindow.CreateGraphicTableRequest += new EventHandler(this.ProjectWindow_CreateGraphicTableRequest);
            this.mProjectWindow.CreateGraphicRequest += new EventHandler(this.ProjectWindow_CreateGraphicRequest);
            this.mProjectWindow.CreateExCharRequest += new EventHandler(this.ProjectWindow_CreateExCharRequest);
            this.mProjectWindow.CreateInternalRequest += new EventHandler(this.ProjectWindow_CreateInternalRequest);
            // Add, cut, copy, paste, delete and copy-path requests each arrive with their own
            // typed event args.
            this.mProjectWindow.AddNewRequest += new EventHandler<AddNewObjectEventArgs>(this.ProjectWindow_AddNewRequest);
            this.mProjectWindow.AddRequest += new EventHandler<AddObjectEventArgs>(this.ProjectWindow_AddRequest);
            this.mProjectWindow.CutRequest += new EventHandler<CutObjectEventArgs>(this.ProjectWindow_CutRequest);
            this.mProjectWindow.CopyRequest += new EventHandler<CopyObjectEventArgs>(this.ProjectWindow_CopyRequest);
            this.mProjectWindow.PasteRequest += new EventHandler<PasteObjectEventArgs>(this.ProjectWindow_PasteRequest);
            this.mProjectWindow.DeleteRequest += new EventHandler<DeleteObjectEventArgs>(this.ProjectWindow_DeleteRequest);
            this.mProjectWindow.CopyPathRequest += new EventHandler<CopyPathObjectEventArgs>(this.ProjectWindow_CopyPathRequest);
            // These requests open settings dialogs, table definitions and external-data dialogs
            // for the object the project window names. The last three share
            // OpenTemplateSettingsEventArgs.
            this.mProjectWindow.OpenProjectSettingsRequest += new EventHandler(this.ProjectWindow_OpenProjectSettingsRequest);
            this.mProjectWindow.OpenLayoutDefaultSettingsRequest += new EventHandler(this.ProjectWindow_OpenLayoutDefaultSettingsRequest);
            this.mProjectWindow.OpenLayoutSettingsRequest += new EventHandler<OpenLayoutSettingsEventArgs>(this.ProjectWindow_OpenLayoutSettingsRequest);
            this.mProjectWindow.OpenObjectRequest += new EventHandler<OpenObjectEventArgs>(this.ProjectWindow_OpenObjectRequest);
            this.mProjectWindow.OpenPresetTableDefinitionRequest += new EventHandler<OpenPresetTableEventArgs>(this.ProjectWindow_OpenPresetTableDefinitionRequest);
            this.mProjectWindow.OpenUserTableDefinitionRequest += new EventHandler<OpenUserTableEventArgs>(this.ProjectWindow_OpenUserTableDefinitionRequest);
            this.mProjectWindow.OpenDefineExternalDataRequest += new EventHandler<OpenTemplateSettingsEventArgs>(this.ProjectWindow_OpenDefineExternalDataRequest);
            this.mProjectWindow.OpenImportExternalDataRequest += new EventHandler<OpenTemplateSettingsEventArgs>(this.ProjectWindow_OpenImportExternalDataRequest);
            this.mProjectWindow.OpenDefineDatasetOrderRequest += new EventHandler<OpenTemplateSettingsEventArgs>(this.ProjectWindow_OpenDefineDatasetOrderRequest);
            // Layout-item context-menu actions raised from the project window include paste,
            // z-order, grouping, cell combine/split and equalize. Each action has its own event
            // args type and its own handler.
            this.mProjectWindow.LayoutContextMenuClickPasteRequest += new EventHandler<LayoutContextMenuClickPasteEventArgs>(this.ProjectWindow_LayoutPaste);
            this.mProjectWindow.SetLayoutMenuItemContextMenuRequest += new EventHandler<SetLayoutMenuItemContextMenuEventArgs>(this.ProjectWindow_SetContextMenuStrip);
            this.mProjectWindow.SetMultiSelectLayoutItemRequest += new EventHandler<SetMultiSelectLayoutItemEventArgs>(this.ProjectWindow_SetMultiSelectLayoutItem);
            this.mProjectWindow.LayoutItemContextMenuClickCutRequest += new EventHandler<LayoutItemContextMenuClickCutEventArgs>(this.ProjectWindow_LayoutItemCut);
            this.mProjectWindow.LayoutItemContextMenuClickCopyRequest += new EventHandler<LayoutItemContextMenuClickCopyEventArgs>(this.ProjectWindow_LayoutItemCopy);
            this.mProjectWindow.LayoutItemContextMenuClickPasteRequest += new EventHandler<LayoutItemContextMenuClickPasteEventArgs>(this.ProjectWindow_LayoutItemPaste);
            this.mProjectWindow.LayoutItemContextMenuClickDeleteRequest += new EventHandler<LayoutItemContextMenuClickDeleteEventArgs>(this.ProjectWindow_LayoutItemDelete);
            this.mProjectWindow.LayoutItemContextMenuClickZorderRequest += new EventHandler<LayoutItemContextMenuClickZorderEventArgs>(this.ProjectWindow_LayoutItemZorder);
            this.mProjectWindow.LayoutItemContextMenuClickChangeObjectTypeRequest += new EventHandler<LayoutItemContextMenuClickChangeObjectTypeEventArgs>(this.ProjectWindow_LayoutItemChangeObjectType);
            this.mProjectWindow.LayoutItemContextMenuClickGroupingRequest += new EventHandler<LayoutItemContextMenuClickGroupingEventArgs>(this.ProjectWindow_LayoutItemGrouping);
            this.mProjectWindow.LayoutItemContextMenuClickUnGroupingRequest += new EventHandler<LayoutItemContextMenuClickUnGroupingEventArgs>(this.ProjectWindow_LayoutItemUnGrouping);
            this.mProjectWindow.LayoutItemContextMenuClickReGroupingRequest += new EventHandler<LayoutItemContextMenuClickReGroupingEventArgs>(this.ProjectWindow_LayoutItemReGrouping);
            this.mProjectWindow.LayoutItemContextMenuClickCombineCellRequest += new EventHandler<LayoutItemContextMenuClickCombineCellEventArgs>(this.ProjectWindow_LayoutItemCombineCell);
            this.mProjectWindow.LayoutItemContextMenuClickSplitCellRequest += new EventHandler<LayoutItemContextMenuClickSplitCellEventArgs>(this.ProjectWindow_LayoutItemSplitCell);
            this.mProjectWindow.LayoutItemContextMenuClickEqualizeRowHeightRequest += new EventHandler<LayoutItemContextMenuClickEqualizeRowHeightEventArgs>(this.ProjectWindow_LayoutItemEqualizeRowHeight);
            this.mProjectWindow.LayoutItemContextMenuClickEqualizeColumnWidthRequest += new EventHandler<LayoutItemContextMenuClickEqualizeColumnWidthEventArgs>(this.ProjectWindow_LayoutItemEqualizeColumnWidth);

            // The property window starts with no current object. The subscription goes to its
            // inner propertyGrid's PropertyValueChanged, not to an event of the window itself.
            this.mPropertyWindow = new PropertyWindow();
            this.mPropertyWindow.CurrentObject = null;
            this.mPropertyWindow.VisibleChanged += new EventHandler(this.DockContent_VisibleChanged);
            this.mPropertyWindow.Enter += new EventHandler(this.DockContent_Enter);
            this.AttachEnterOnFocus(this.mPropertyWindow, this.mPropertyWindow, this.DockContent_Enter);
            this.mPropertyWindow.propertyGrid.PropertyValueChanged += new PropertyValueChangedEventHandler(this.PropertyWindow_PropertyValueChanged);

            // The property-data window raises open-settings requests, value-change and
            // project-window refresh notifications, plus one event per text attribute.
            this.mPropertyDataWindow = new PropertyDataWindow();
            this.mPropertyDataWindow.VisibleChanged += new EventHandler(this.DockContent_VisibleChanged);
            this.mPropertyDataWindow.Enter += new EventHandler(this.DockContent_Enter);
            this.AttachEnterOnFocus(this.mPropertyDataWindow, this.mPropertyDataWindow, this.DockContent_Enter);
            this.mPropertyDataWindow.OpenProjectSettingsRequest += new EventHandler(this.PropertyDataWindow_OpenProjectSettingRequest);
            this.mPropertyDataWindow.OpenLayoutDefaultSettingsRequest += new EventHandler(this.PropertyDataWindow_OpenLayoutDefaultSettingsRequest);
            this.mPropertyDataWindow.OpenLayoutSettingsRequest += new EventHandler<OpenLayoutSettingsEventArgs>(this.PropertyDataWindow_OpenLayoutSettingRequest);
            this.mPropertyDataWindow.OpenPrintHistorySettingsRequest += new EventHandler<OpenLayoutSettingsEventArgs>(this.PropertyDataWindow_OpenPrintHistorySettingsRequest);
            this.mPropertyDataWindow.OpenConditionTableSettingsRequest += new EventHandler<OpenLayoutSettingsEventArgs>(this.PropertyDataWindow_OpenConditionTableSettingsRequest);
            this.mPropertyDataWindow.PropertyValueChanged += new EventHandler(this.PropertyDataWindow_PropertyValueChanged);
            this.mPropertyDataWindow.ProjecWindowUpdateRequest += new EventHandler(this.PropertyDataWindow_ProjecWindowUpdateRequest);
            // Each text attribute has its own event, and all of them carry SetFontEventArgs. This
            // gives every attribute, from font name through line-feed and rectangle-adjust
            // settings, a dedicated handler.
            this.mPropertyDataWindow.SetFontName += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontName);
            this.mPropertyDataWindow.SetFontHeight += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontHeight);
            this.mPropertyDataWindow.SetFontWidth += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontWidth);
            this.mPropertyDataWindow.SetFontPitch += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontPitch);
            this.mPropertyDataWindow.SetFontHorizontalAlignment += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontHorizontalAlignment);
            this.mPropertyDataWindow.SetFontFillingAlignRightWithZero += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontFillingAlignRightWithZero);
            this.mPropertyDataWindow.SetFontVertical += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontVertical);
            this.mPropertyDataWindow.SetAutoLineFeed += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetAutoLineFeed);
            this.mPropertyDataWindow.SetAutoAdjust += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetAutoAdjust);
            this.mPropertyDataWindow.SetAutoWidthReduction += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetAutoWidthReduction);
            this.mPropertyDataWindow.SetReverse += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetReverse);
            this.mPropertyDataWindow.SetPrintable += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetPrintable);
            this.mPropertyDataWindow.SetFontBold += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontBold);
            this.mPropertyDataWindow.SetFontItalic += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontItalic);
            this.mPropertyDataWindow.SetFontUnderLine += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontUnderLine);
            this.mPropertyDataWindow.SetFontProportional += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetFontProportional);
            this.mPropertyDataWindow.SetVerticalAlignmentType += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetVerticalAlignmentType);
            this.mPropertyDataWindow.SetLineFeedTypes += new EventHandler<SetFontEventArgs>(this.PropertyDataWindowSetLineFeedTypes);
            this.mPropertyDataWindow.SetCharsPerLine += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetCharsPerLine);
            this.mPropertyDataWindow.SetLineFeedPitch += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetLineFeedPitch);
            this.mPropertyDataWindow.SetLineFeedString += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetLineFeedString);
            this.mPropertyDataWindow.SetLineFeedableChars += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetLineFeedableChars);
            this.mPropertyDataWindow.SetUseRectangleAdjust += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetUseRectangleAdjust);
            this.mPropertyDataWindow.SetRectangleAdjust += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetRectangleAdjust);
            this.mPropertyDataWindow.SetMinimumNumberOfLines += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetMinimumNumberOfLines);
            this.mPropertyDataWindow.SetPrintableOnlyWhenDump += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetPrintableOnlyWhenDump);
            this.mPropertyDataWindow.SetTextEditingForLorveVelCompatibility += new EventHandler<SetFontEventArgs>(this.PropertyDataWindow_SetTextEditingForLorveVelCompatibility);
            // The last three events share SetRelativePositionEventArgs: underlying object,
            // relative value and the selected items' base Y point.
            this.mPropertyDataWindow.SetUnderlyingObject += new EventHandler<SetRelativePositionEventArgs>(this.PropertyDataWindow_SetUnderlyingObject);
            this.mPropertyDataWindow.SetRelativeValue += new EventHandler<SetRelativePositionEventArgs>(this.PropertyDataWindow_SetRelativeValue);
            this.mPropertyDataWindow.GetSelectedItemsBasePointYDot += new EventHandler<SetRelativePositionEventArgs>(this.PropertyDataWindow_GetSelectedItemsBasePointYDot);

            // Every top-level menu's drop-down Opening is routed to one handler. Every item in
            // menuStripMain must be a ToolStripMenuItem, because foreach casts each item and a
            // different item type would throw InvalidCastException.
            foreach (ToolStripMenuItem astrip in this.menuStripMain.Items) {
                astrip.DropDown.Opening += new System.ComponentModel.CancelEventHandler(this.MenuDropDown_Opening);
            }

            // After setArgsPath, mStartupFilePath holds the startup path. The last project
            // directory setting changes only when that file exists and StartupFileType classifies
            // it as a project or an archive. Any other type, or a missing file, leaves the setting
            // unchanged.
            setArgsPath(args);
            if (File.Exists(this.mStartupFilePath)) {
                // StartupFileType is evaluated only for an existing file. For an unrecognised file
                // it throws, and that exception passes straight out of the constructor.
                switch (this.StartupFileType) {
                case MdiMainFrame.FileType.Project:
                case MdiMainFrame.FileType.Archive:
                    Properties.Settings.Default.LastProjectDirectory = Path.GetDirectoryName(this.mStartupFilePath);
                    break;
                }
            }


            // This saves the designer text of the layout-settings menu item so the unmodified base
            // text stays available to the rest of the form.
            this.mLayoutSettingMenuBaseText = this.toolStripMenuItemLayoutSettings.Text;

            // All four edge tool-strip panels start hidden.
            this.toolStripPanelTop.Visible = false;
            this.toolStripPanelBottom.Visible = false;
            this.toolStripPanelRight.Visible = false;
            this.toolStripPanelLeft.Visible = false;
        }

        /// <summary>
        /// Progress is shown in the status strip, so the strip is the control this object hands out
        /// as its IProgress control.
        /// </summary>
        Control IProgress.Control {
            get {
                return this.statusStrip;
            }
        }

        /// <summary>
        /// This is true only when both the progress bar and the status strip are visible. The
        /// non-short-circuit &amp; evaluates both operands.
        /// </summary>
        bool IProgress.Visible {
            get {
                return toolStripProgressBar.Visible & statusStrip.Visible;
            }
            set {
                // The setter acts only on a real change. Showing first saves whether the strip was
                // visible and then forces it on; hiding restores the saved state. For example,
                // with the strip hidden, Show makes it visible and Hide hides it again. A second
                // Show sees no change and does not overwrite the saved state.
                if (((IProgress)this).Visible != value) {
                    if (value) {
                        this.mPrevStatusBarVisible = statusStrip.Visible;
                        statusStrip.Visible = true;
                    } else {
                        statusStrip.Visible = this.mPrevStatusBarVisible;
                    }
                    this.toolStripProgressBar.Visible = value;
                    // DoSpecifiedEvent is called after every change to visibility, Value, Text,
                    // PerformStep and Increment. The Minimum, Maximum and Step setters do not call
                    // it.
                    MessageUtility.DoSpecifiedEvent();
                }
            }
        }

        /// <summary>
        /// This passes straight through to the bar. Minimum and Maximum define the range that Value
        /// must stay within.
        /// </summary>
        int IProgress.Minimum {
            get {
                return this.toolStripProgressBar.Minimum;
            }
            set {
                this.toolStripProgressBar.Minimum = value;
            }
        }

        int IProgress.Maximum {
            get {
                return this.toolStripProgressBar.Maximum;
            }
            set {
                this.toolStripProgressBar.Maximum = value;
            }
        }

        int IProgress.Step {
            get {
                return this.toolStripProgressBar.Step;
            }
            set {
                this.toolStripProgressBar.Step = value;
            }
        }

        /// <summary>
        /// Value is set directly on the ToolStripProgressBar. A value outside Minimum..Maximum
        /// makes the bar throw ArgumentOutOfRangeException.
        /// </summary>
        int IProgress.Value {
            get {
                return this.toolStripProgressBar.Value;
            }
            set {
                this.toolStripProgressBar.Value = value;
                MessageUtility.DoSpecifiedEvent();
            }
        }

        /// <summary>
        /// This is the status label text, shown next to the bar while progress runs.
        /// </summary>
        string IProgress.Text {
            get {
                return this.toolStripStatusLabel.Text;
            }
            set {
                this.toolStripStatusLabel.Text = value;
                MessageUtility.DoSpecifiedEvent();
            }
        }

        /// <summary>
        /// Show goes through the Visible setter, so it shares that setter's save-and-restore of the
        /// status strip's visibility.
        /// </summary>
        void IProgress.Show() {
            ((IProgress)this).Visible = true;
        }

        /// <summary>
        /// Hide goes through the Visible setter, restoring the strip's visibility to what it was
        /// before Show.
        /// </summary>
        void IProgress.Hide() {
            ((IProgress)this).Visible = false;
        }

        /// <summary>
        /// This advances Value by Step. The bar's PerformStep and Increment clamp Value to the
        /// range, unlike the Value setter.
        /// </summary>
        void IProgress.PerformStep() {
            this.toolStripProgressBar.PerformStep();
            MessageUtility.DoSpecifiedEvent();
        }

        /// <summary>
        /// This adds value to the bar's current Value, and a negative value moves it back. The
        /// result is clamped to Minimum..Maximum.
        /// </summary>
        void IProgress.Increment(int value) {
            this.toolStripProgressBar.Increment(value);
            MessageUtility.DoSpecifiedEvent();
        }

        /// <summary>
        /// The type is recomputed from mStartupFilePath on every read. A null or empty path gives
        /// NoFile. Otherwise PathUtils.Default classifies the file: Template maps to
        /// TemplateLayout, Layout to IssueLayout, ProjectArchive to Archive, and each other known
        /// kind to the FileType of the same name. An Unknown type never returns a value but always
        /// throws, and any other enum value throws ArgumentException with InvalidFileType.
        /// </summary>
        public FileType StartupFileType {
            get {
                FileType result;

                if (String.IsNullOrEmpty(this.mStartupFilePath)) {
                    result = FileType.NoFile;
                } else {
                    PathUtils pathUtils = PathUtils.Default;
                    PathUtils.FileTypes fileType = pathUtils.GetReadableFileType(this.mStartupFilePath);

                    switch (fileType) {
                        case PathUtils.FileTypes.ProjectArchive:
                            result = FileType.Archive;
                            break;
                        case PathUtils.FileTypes.Project:
                            result = FileType.Project;
                            break;
                        case PathUtils.FileTypes.PresetTable:
                            result = FileType.PresetTable;
                            break;
                        case PathUtils.FileTypes.Template:
                            result = FileType.TemplateLayout;
                            break;
                        case PathUtils.FileTypes.Layout:
                            result = FileType.IssueLayout;
                            break;
                        case PathUtils.FileTypes.StringTable:
                            result = FileType.StringTable;
                            break;
                        case PathUtils.FileTypes.GraphicTable:
                            result = FileType.GraphicTable;
                            break;
                        case PathUtils.FileTypes.ExChar:
                            result = FileType.ExChar;
                            break;
                        // For an unrecognised file, this tries to open it as a zip, read its
                        // INDEX.XML entry and build a message from the project name, creation time
                        // and file size. If that succeeds, it throws NotSupportedFileTypeException
                        // with the message. Any failure along the way is caught and rethrown as
                        // ArgumentException with a shorter message chosen by tool type; failures
                        // include an unreadable file, a missing entry, bad XML or a missing
                        // attribute.
                        case PathUtils.FileTypes.Unknown:
                            {
                                string detailMessage;
                                try {
                                    string creationTime;
                                    string projectName;

                                    MemoryStream memoryStream = null;
                                    // Both streams are disposed when the using block ends. By then
                                    // the entry's bytes have been copied into memoryStream, which
                                    // is still used for loading the XML.
                                    using (System.IO.Stream inputStream = File.OpenRead(this.mStartupFilePath))
                                    using (Util.Zip.ZipStream zipStream = new Util.Zip.ZipStream(inputStream, true))
                                    {
                                        if (zipStream != null) {
                                            ZipEntry indexEntry = zipStream.GetEntry("INDEX.XML");
                                            if (indexEntry != null) {
                                                memoryStream = new MemoryStream();
                                                // This copies in 8192-byte chunks until Read returns
                                                // 0. For example, if every read fills the buffer, a
                                                // 20000-byte entry takes reads of 8192, 8192 and
                                                // 3616 bytes, then 0.
                                                int SIZE = 8 * 1024;
                                                byte[] buf = new byte[SIZE];

                                                int count = zipStream.Read(buf);
                                                while (0 < count) {
                                                    memoryStream.Write(buf, 0, count);

                                                    count = zipStream.Read(buf);
                                                }
                                            }
                                        }
                                    }

                                    // memoryStream stays null only when INDEX.XML is absent. The
                                    // throw lands in the catch below, which turns it into the
                                    // generic archive message.
                                    if (memoryStream == null) {
                                        throw new System.ArgumentException();
                                    }

                                    // This culture is built from the current UI culture's name and
                                    // formats both the creation time and the final message.
                                    var culture = new System.Globalization.CultureInfo(System.Globalization.CultureInfo.CurrentUICulture.TextInfo.CultureName);

                                    System.Xml.XmlDocument indexDocument = new System.Xml.XmlDocument();
                                    // With a null XmlResolver, Load does not fetch external
                                    // resources such as DTDs referenced by the index document.
                                    indexDocument.XmlResolver = null;
                                    // Writing left the stream's position at the end, so it must be
                                    // rewound or Load would find no data.
                                    memoryStream.Seek(0L, System.IO.SeekOrigin.Begin);
                                    indexDocument.Load(memoryStream);
                                    System.Xml.XmlNamespaceManager ns = new System.Xml.XmlNamespaceManager(indexDocument.NameTable);
                                    // The prefix binds the index namespace so the XPath queries
                                    // find namespaced elements. Unprefixed paths would match only
                                    // elements with no namespace.
                                    ns.AddNamespace("index", "http://www.telrivia.co.jp/SmaPri/Index");
                                    String targetElementPath = "/index:contents";
                                    System.Xml.XmlNode contentsElement = indexDocument.SelectSingleNode(targetElementPath, ns);
                                    if (contentsElement == null) {
                                        creationTime = String.Empty;
                                    } else {
                                        // Once the contents element exists, the creationTime
                                        // attribute must be present. If it is missing, the indexer
                                        // returns null, .Value throws and control goes to the
                                        // catch. The value is parsed with the invariant culture
                                        // and reformatted with the UI culture's "G" pattern;
                                        // unparseable text is kept as is.
                                        creationTime = contentsElement.Attributes["creationTime"].Value;
                                        DateTime value;
                                        bool ret = DateTime.TryParse(creationTime, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out value);
                                        if (ret) {
                                            creationTime = value.ToString("G", culture);
                                        }
                                    }

                                    // A missing projectName element leaves projectName null, which
                                    // selects the two-argument messages below.
                                    System.Xml.XmlNode projectNameElement = indexDocument.SelectSingleNode("/index:contents/index:projectName", ns);
                                    if (projectNameElement == null) {
                                        projectName = null;
                                    } else {
                                        projectName = projectNameElement.InnerText;
                                    }

                                    // FileInfo.Length supplies the file size in bytes as the last
                                    // format argument.
                                    System.IO.FileInfo fileInfo = new System.IO.FileInfo(this.mStartupFilePath);
                                    // Without a project name, the Detail2 messages receive
                                    // creation time and size. With a name, the Detail3 messages
                                    // receive name, time and size. In both switches the default
                                    // case reuses the first tool type's message.
                                    if (projectName == null) {
                                        switch (Properties.Settings.Default.ToolType) {
                                            case Properties.ToolTypes.SmaPriDesigner:
                                                detailMessage = String.Format(culture, ErrorMessage.InvalidFileTypeFormatArchiveForSmaPriWithDetail2, new object[] { creationTime, fileInfo.Length });
                                                break;
                                            case Properties.ToolTypes.ELabeDesigner:
                                                detailMessage = String.Format(culture, ErrorMessage.InvalidFileTypeFormatArchiveForELabeWithDetail2, new object[] { creationTime, fileInfo.Length });
                                                break;
                                            default:
                                                detailMessage = String.Format(culture, ErrorMessage.InvalidFileTypeFormatArchiveForSmaPriWithDetail2, new object[] { creationTime, fileInfo.Length });
                                                break;
                                        }
                                    } else {
                                        switch (Properties.Settings.Default.ToolType) {
                                            case Properties.ToolTypes.SmaPriDesigner:
                                                detailMessage = String.Format(culture, ErrorMessage.InvalidFileTypeFormatArchiveForSmaPriWithDetail3, new object[] { projectName, creationTime, fileInfo.Length });
                                                break;
                                            case Properties.ToolTypes.ELabeDesigner:
                                                detailMessage = String.Format(culture, ErrorMessage.InvalidFileTypeFormatArchiveForELabeWithDetail3, new object[] { projectName, creationTime, fileInfo.Length });
                                                break;
                                            default:
                                                detailMessage = String.Format(culture, ErrorMessage.InvalidFileTypeFormatArchiveForSmaPriWithDetail3, new object[] { projectName, creationTime, fileInfo.Length });
                                                break;
                                        }
                                    }
                                } catch {
                                    // In the fallback, the message names only the expected archive
                                    // type, chosen by tool type, with the same default as above.
                                    switch (Properties.Settings.Default.ToolType) {
                                        case Properties.ToolTypes.SmaPriDesigner:
                                            detailMessage = ErrorMessage.InvalidFileTypeFormatArchiveForSmaPri;
                                            break;
                                        case Properties.ToolTypes.ELabeDesigner:
                                            detailMessage = ErrorMessage.InvalidFileTypeFormatArchiveForELabe;
                                            break;
                                        default:
                                            detailMessage = ErrorMessage.InvalidFileTypeFormatArchiveForSmaPri;
                                            break;
                                    }
                                    throw new System.ArgumentException(detailMessage);
                                }

                                // This is reached only after the index was read. The caller then
                                // gets NotSupportedFileTypeException rather than
                                // ArgumentException.
                                throw new NotSupportedFileTypeException(detailMessage);
                            }
                        default:
                            throw new System.ArgumentException(ErrorMessage.InvalidFileType);
                    }
                }

                return result;
            }
        }

        /// <summary>
        /// This is the saved dock layout file in the per-user local application data folder.
        /// WinForms builds that folder path from the application's identity and creates the folder
        /// if it does not exist.
        /// </summary>
        public static String DockConfigFileName {
            get {
                return Path.Combine(Application.LocalUserAppDataPath, "DockPanel.config");
            }
        }

        /// <summary>
        /// current scale rate [%]
        /// </summary>
        private float mLastZoomRate = 100.0F;
        /// <summary>
        /// current zoom type
       /// </summary>
        private LayoutDesignWindow.ZoomTypes mLastZoomType = LayoutDesignWindow.ZoomTypes.Adjustment;

        /// <summary>
        /// The property is read-only and returns mLayoutObjectMode, which this property never
        /// changes.
        /// </summary>
        public LayoutObjectType LayoutObjectMode {
            get {
                return this.mLayoutObjectMode;
            }
        }
    }
}
