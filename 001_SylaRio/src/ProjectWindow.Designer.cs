using System;
using System.Drawing;
using System.Windows.Forms;
using SylaRio.Language;
using WeifenLuo.WinFormsUI.Docking;

#pragma warning disable 1591

namespace SylaRio
{
	public partial class ProjectWindow : DockContent
	{
		#region Windows generated code

		/// <summary>
		/// Designer-built menus; menu Opening handlers enable items per selection before display.
		/// </summary>
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProjectWindow));
            this.contextMenuStripExChar = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemExCharOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorExChar1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExCharCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExCharCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExCharDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripExCharFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemExCharFolderAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorExCharFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemExCharFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripGraphic = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemGraphicOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorGraphic1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGraphicCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGraphicCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGraphicDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripGraphicFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemGraphicFolderAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorGraphicFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGraphicFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLayout = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemLayoutOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorLayout1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLayoutCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorLayout2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLayoutSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripGroupFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemGroupFolderAddNewGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGroupFolderAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorGroupFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemGroupFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLayoutGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemLayoutGroupAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorLayoutGroup1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLayoutGroupCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutGroupCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutGroupPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutGroupDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPreset = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPresetOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorPreset1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPresetDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripProject = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemProjectPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorProject1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProjectAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewPresetLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewTemplate = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewPresetData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewLayout = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewGraphicTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewGraphic = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewExChar = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemProjectAddNewInternal = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorProject2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemProjectSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutDefaultSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemTableDefinition = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTableOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTable1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTableCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTableCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTableDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTableFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemTableFolderAddNewTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTableFolderAddNewGraphicTable = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTableFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTableFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTemplate = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemTemplateOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTemplate1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTemplateDefineExternalData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTemplateImportExternalData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTemplate2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTemplateAddNewPresetData = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTemplateDefineDatasetOrder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTemplate3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTemplateCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTemplateCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTemplatePaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTemplateDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTemplate4 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTemplateSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTemplateFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemTemplateFolderAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorTemplateFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemTemplateFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripTemplateGroup = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemTemplateGroupCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripLayoutCount = new System.Windows.Forms.ToolStrip();
            this.toolStripLabelLayoutCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonMoveUp = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonMoveDown = new System.Windows.Forms.ToolStripButton();
            this.toolStripView = new System.Windows.Forms.ToolStrip();
            this.toolStripSplitButtonView = new System.Windows.Forms.ToolStripDropDownButton();
            this.toolStripMenuItemProjectView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCategoryView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorView1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPresetLayoutView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTemplateView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPresetDataView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemTableView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemGraphicView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemExCharView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalView = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripButtonCategoryFilter = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStripLayoutFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemLayoutFolderAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorLayoutFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLayoutFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPresetFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPresetFolderAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPresetTable = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPresetTableOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorPresetTable1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPresetTableDefinition = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPresetLayoutFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPresetLayoutFolderAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorPresetLayoutFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPresetLayoutFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripPresetLayout = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemPresetLayoutOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorPresetLayout1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPresetLayoutCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPresetLayoutCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPresetLayoutPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPresetLayoutDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorPresetLayout2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemPresetLayoutSettings = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripFirmware = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemFirmwareDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripCategory = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonBreadcrumbLarge = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelBreadcrumbSeparator1 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonBreadcrumbMiddle = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelBreadcrumbSeparator2 = new System.Windows.Forms.ToolStripLabel();
            this.toolStripButtonBreadcrumbSmall = new System.Windows.Forms.ToolStripButton();
            this.contextMenuStripCategory = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCategoryCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCategoryCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCategoryDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripCategoryFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCategoryAddNew = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorCategoryFolder1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemCategoryPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripLayoutItem = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemLayoutItemCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuLayoutItemCombineCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuLayoutItemSplitCell = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuLayoutItemEqualizeRowHeight = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuLayoutItemEqualizeColumnWidth = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemUngroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuILayouttemGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuLayoutItemGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorGroup1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuLayoutItemRegroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemBringToMostForward = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemBringToMostBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemBringToForward = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemLayoutItemBringToBack = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemLayoutItemChangeObjectType = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripInternal = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemInternalOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorInternal1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemInternalAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalCopyPath = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparatorInternal2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemInternalCut = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.contextMenuStripInternalFolder = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemInternalFolderAddNewFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalFolderAddFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalFolderPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemInternalFolderDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripInternal = new System.Windows.Forms.ToolStrip();
            this.categoryListView = new SylaRio.ProjectViews.CategoryListView();
            this.projectTreeView = new SylaRio.ProjectViews.ProjectTreeView();
            this.presetLayoutListView = new SylaRio.ProjectViews.PresetLayoutListView();
            this.templateListView = new SylaRio.ProjectViews.TemplateListView();
            this.presetDataListView = new SylaRio.ProjectViews.PresetDataListView();
            this.layoutListView = new SylaRio.ProjectViews.LayoutListView();
            this.tableListView = new SylaRio.ProjectViews.TableListView();
            this.graphicListView = new SylaRio.ProjectViews.GraphicListView();
            this.exCharListView = new SylaRio.ProjectViews.ExCharListView();
            this.internalListView = new SylaRio.ProjectViews.InternalListView();
            this.contextMenuStripExChar.SuspendLayout();
            this.contextMenuStripExCharFolder.SuspendLayout();
            this.contextMenuStripGraphic.SuspendLayout();
            this.contextMenuStripGraphicFolder.SuspendLayout();
            this.contextMenuStripLayout.SuspendLayout();
            this.contextMenuStripGroupFolder.SuspendLayout();
            this.contextMenuStripLayoutGroup.SuspendLayout();
            this.contextMenuStripPreset.SuspendLayout();
            this.contextMenuStripProject.SuspendLayout();
            this.contextMenuStripTable.SuspendLayout();
            this.contextMenuStripTableFolder.SuspendLayout();
            this.contextMenuStripTemplate.SuspendLayout();
            this.contextMenuStripTemplateFolder.SuspendLayout();
            this.contextMenuStripTemplateGroup.SuspendLayout();
            this.toolStripLayoutCount.SuspendLayout();
            this.toolStripView.SuspendLayout();
            this.contextMenuStripLayoutFolder.SuspendLayout();
            this.contextMenuStripPresetFolder.SuspendLayout();
            this.contextMenuStripPresetTable.SuspendLayout();
            this.contextMenuStripPresetLayoutFolder.SuspendLayout();
            this.contextMenuStripPresetLayout.SuspendLayout();
            this.contextMenuStripFirmware.SuspendLayout();
            this.toolStripCategory.SuspendLayout();
            this.contextMenuStripCategory.SuspendLayout();
            this.contextMenuStripCategoryFolder.SuspendLayout();
            this.contextMenuStripLayoutItem.SuspendLayout();
            this.contextMenuStripInternal.SuspendLayout();
            this.contextMenuStripInternalFolder.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripExChar
            // 
            this.contextMenuStripExChar.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemExCharOpen,
            this.toolStripSeparatorExChar1,
            this.toolStripMenuItemExCharCut,
            this.toolStripMenuItemExCharCopy,
            this.toolStripMenuItemExCharDelete});
            this.contextMenuStripExChar.Name = "cmsExChar";
            resources.ApplyResources(this.contextMenuStripExChar, "contextMenuStripExChar");
            this.contextMenuStripExChar.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripExChar_Opening);
            // 
            // toolStripMenuItemExCharOpen
            // 
            this.toolStripMenuItemExCharOpen.Name = "toolStripMenuItemExCharOpen";
            resources.ApplyResources(this.toolStripMenuItemExCharOpen, "toolStripMenuItemExCharOpen");
            this.toolStripMenuItemExCharOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorExChar1
            // 
            this.toolStripSeparatorExChar1.Name = "toolStripSeparatorExChar1";
            resources.ApplyResources(this.toolStripSeparatorExChar1, "toolStripSeparatorExChar1");
            // 
            // toolStripMenuItemExCharCut
            // 
            this.toolStripMenuItemExCharCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemExCharCut, "toolStripMenuItemExCharCut");
            this.toolStripMenuItemExCharCut.Name = "toolStripMenuItemExCharCut";
            this.toolStripMenuItemExCharCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemExCharCopy
            // 
            this.toolStripMenuItemExCharCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemExCharCopy, "toolStripMenuItemExCharCopy");
            this.toolStripMenuItemExCharCopy.Name = "toolStripMenuItemExCharCopy";
            this.toolStripMenuItemExCharCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemExCharDelete
            // 
            this.toolStripMenuItemExCharDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemExCharDelete, "toolStripMenuItemExCharDelete");
            this.toolStripMenuItemExCharDelete.Name = "toolStripMenuItemExCharDelete";
            this.toolStripMenuItemExCharDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripExCharFolder
            // 
            this.contextMenuStripExCharFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemExCharFolderAddNew,
            this.toolStripSeparatorExCharFolder1,
            this.toolStripMenuItemExCharFolderPaste});
            this.contextMenuStripExCharFolder.Name = "cmsExChars";
            resources.ApplyResources(this.contextMenuStripExCharFolder, "contextMenuStripExCharFolder");
            this.contextMenuStripExCharFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripExCharFolder_Opening);
            // 
            // toolStripMenuItemExCharFolderAddNew
            // 
            this.toolStripMenuItemExCharFolderAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewExChar;
            resources.ApplyResources(this.toolStripMenuItemExCharFolderAddNew, "toolStripMenuItemExCharFolderAddNew");
            this.toolStripMenuItemExCharFolderAddNew.Name = "toolStripMenuItemExCharFolderAddNew";
            this.toolStripMenuItemExCharFolderAddNew.Click += new System.EventHandler(this.AddNewExChar_Click);
            // 
            // toolStripSeparatorExCharFolder1
            // 
            this.toolStripSeparatorExCharFolder1.Name = "toolStripSeparatorExCharFolder1";
            resources.ApplyResources(this.toolStripSeparatorExCharFolder1, "toolStripSeparatorExCharFolder1");
            // 
            // toolStripMenuItemExCharFolderPaste
            // 
            this.toolStripMenuItemExCharFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemExCharFolderPaste, "toolStripMenuItemExCharFolderPaste");
            this.toolStripMenuItemExCharFolderPaste.Name = "toolStripMenuItemExCharFolderPaste";
            this.toolStripMenuItemExCharFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripGraphic
            // 
            this.contextMenuStripGraphic.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemGraphicOpen,
            this.toolStripSeparatorGraphic1,
            this.toolStripMenuItemGraphicCut,
            this.toolStripMenuItemGraphicCopy,
            this.toolStripMenuItemGraphicDelete});
            this.contextMenuStripGraphic.Name = "contextMenuStripGraphic";
            resources.ApplyResources(this.contextMenuStripGraphic, "contextMenuStripGraphic");
            this.contextMenuStripGraphic.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGraphic_Opening);
            // 
            // toolStripMenuItemGraphicOpen
            // 
            this.toolStripMenuItemGraphicOpen.Name = "toolStripMenuItemGraphicOpen";
            resources.ApplyResources(this.toolStripMenuItemGraphicOpen, "toolStripMenuItemGraphicOpen");
            this.toolStripMenuItemGraphicOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorGraphic1
            // 
            this.toolStripSeparatorGraphic1.Name = "toolStripSeparatorGraphic1";
            resources.ApplyResources(this.toolStripSeparatorGraphic1, "toolStripSeparatorGraphic1");
            // 
            // toolStripMenuItemGraphicCut
            // 
            this.toolStripMenuItemGraphicCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemGraphicCut, "toolStripMenuItemGraphicCut");
            this.toolStripMenuItemGraphicCut.Name = "toolStripMenuItemGraphicCut";
            this.toolStripMenuItemGraphicCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemGraphicCopy
            // 
            this.toolStripMenuItemGraphicCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemGraphicCopy, "toolStripMenuItemGraphicCopy");
            this.toolStripMenuItemGraphicCopy.Name = "toolStripMenuItemGraphicCopy";
            this.toolStripMenuItemGraphicCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemGraphicDelete
            // 
            this.toolStripMenuItemGraphicDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemGraphicDelete, "toolStripMenuItemGraphicDelete");
            this.toolStripMenuItemGraphicDelete.Name = "toolStripMenuItemGraphicDelete";
            this.toolStripMenuItemGraphicDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripGraphicFolder
            // 
            this.contextMenuStripGraphicFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemGraphicFolderAddNew,
            this.toolStripSeparatorGraphicFolder1,
            this.toolStripMenuItemGraphicFolderPaste});
            this.contextMenuStripGraphicFolder.Name = "contextMenuStripGraphicFolder";
            resources.ApplyResources(this.contextMenuStripGraphicFolder, "contextMenuStripGraphicFolder");
            this.contextMenuStripGraphicFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGraphicFolder_Opening);
            // 
            // toolStripMenuItemGraphicFolderAddNew
            // 
            this.toolStripMenuItemGraphicFolderAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewGraphic;
            resources.ApplyResources(this.toolStripMenuItemGraphicFolderAddNew, "toolStripMenuItemGraphicFolderAddNew");
            this.toolStripMenuItemGraphicFolderAddNew.Name = "toolStripMenuItemGraphicFolderAddNew";
            this.toolStripMenuItemGraphicFolderAddNew.Click += new System.EventHandler(this.AddNewGraphic_Click);
            // 
            // toolStripSeparatorGraphicFolder1
            // 
            this.toolStripSeparatorGraphicFolder1.Name = "toolStripSeparatorGraphicFolder1";
            resources.ApplyResources(this.toolStripSeparatorGraphicFolder1, "toolStripSeparatorGraphicFolder1");
            // 
            // toolStripMenuItemGraphicFolderPaste
            // 
            this.toolStripMenuItemGraphicFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemGraphicFolderPaste, "toolStripMenuItemGraphicFolderPaste");
            this.toolStripMenuItemGraphicFolderPaste.Name = "toolStripMenuItemGraphicFolderPaste";
            this.toolStripMenuItemGraphicFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripLayout
            // 
            this.contextMenuStripLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLayoutOpen,
            this.toolStripSeparatorLayout1,
            this.toolStripMenuItemLayoutCut,
            this.toolStripMenuItemLayoutCopy,
            this.toolStripMenuItemLayoutPaste,
            this.toolStripMenuItemLayoutDelete,
            this.toolStripSeparatorLayout2,
            this.toolStripMenuItemLayoutSettings});
            this.contextMenuStripLayout.Name = "contextMenuStripLayout";
            resources.ApplyResources(this.contextMenuStripLayout, "contextMenuStripLayout");
            this.contextMenuStripLayout.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLayout_Opening);
            // 
            // toolStripMenuItemLayoutOpen
            // 
            this.toolStripMenuItemLayoutOpen.Name = "toolStripMenuItemLayoutOpen";
            resources.ApplyResources(this.toolStripMenuItemLayoutOpen, "toolStripMenuItemLayoutOpen");
            this.toolStripMenuItemLayoutOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorLayout1
            // 
            this.toolStripSeparatorLayout1.Name = "toolStripSeparatorLayout1";
            resources.ApplyResources(this.toolStripSeparatorLayout1, "toolStripSeparatorLayout1");
            // 
            // toolStripMenuItemLayoutCut
            // 
            this.toolStripMenuItemLayoutCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemLayoutCut, "toolStripMenuItemLayoutCut");
            this.toolStripMenuItemLayoutCut.Name = "toolStripMenuItemLayoutCut";
            this.toolStripMenuItemLayoutCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemLayoutCopy
            // 
            this.toolStripMenuItemLayoutCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemLayoutCopy, "toolStripMenuItemLayoutCopy");
            this.toolStripMenuItemLayoutCopy.Name = "toolStripMenuItemLayoutCopy";
            this.toolStripMenuItemLayoutCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemLayoutPaste
            // 
            this.toolStripMenuItemLayoutPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemLayoutPaste, "toolStripMenuItemLayoutPaste");
            this.toolStripMenuItemLayoutPaste.Name = "toolStripMenuItemLayoutPaste";
            this.toolStripMenuItemLayoutPaste.Click += new System.EventHandler(this.toolStripMenuItemLayoutPaste_Click);
            // 
            // toolStripMenuItemLayoutDelete
            // 
            this.toolStripMenuItemLayoutDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemLayoutDelete, "toolStripMenuItemLayoutDelete");
            this.toolStripMenuItemLayoutDelete.Name = "toolStripMenuItemLayoutDelete";
            this.toolStripMenuItemLayoutDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripSeparatorLayout2
            // 
            this.toolStripSeparatorLayout2.Name = "toolStripSeparatorLayout2";
            resources.ApplyResources(this.toolStripSeparatorLayout2, "toolStripSeparatorLayout2");
            // 
            // toolStripMenuItemLayoutSettings
            // 
            this.toolStripMenuItemLayoutSettings.Name = "toolStripMenuItemLayoutSettings";
            resources.ApplyResources(this.toolStripMenuItemLayoutSettings, "toolStripMenuItemLayoutSettings");
            this.toolStripMenuItemLayoutSettings.Click += new System.EventHandler(this.LayoutSettings_Click);
            // 
            // contextMenuStripGroupFolder
            // 
            this.contextMenuStripGroupFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemGroupFolderAddNewGroup,
            this.toolStripMenuItemGroupFolderAddNewFolder,
            this.toolStripSeparatorGroupFolder1,
            this.toolStripMenuItemGroupFolderPaste});
            this.contextMenuStripGroupFolder.Name = "contextMenuStripGroupFolder";
            resources.ApplyResources(this.contextMenuStripGroupFolder, "contextMenuStripGroupFolder");
            this.contextMenuStripGroupFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripGroupFolder_Opening);
            // 
            // toolStripMenuItemGroupFolderAddNewGroup
            // 
            this.toolStripMenuItemGroupFolderAddNewGroup.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemGroupFolderAddNewGroup, "toolStripMenuItemGroupFolderAddNewGroup");
            this.toolStripMenuItemGroupFolderAddNewGroup.Name = "toolStripMenuItemGroupFolderAddNewGroup";
            this.toolStripMenuItemGroupFolderAddNewGroup.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemGroupFolderAddNewFolder
            // 
            this.toolStripMenuItemGroupFolderAddNewFolder.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemGroupFolderAddNewFolder, "toolStripMenuItemGroupFolderAddNewFolder");
            this.toolStripMenuItemGroupFolderAddNewFolder.Name = "toolStripMenuItemGroupFolderAddNewFolder";
            this.toolStripMenuItemGroupFolderAddNewFolder.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripSeparatorGroupFolder1
            // 
            this.toolStripSeparatorGroupFolder1.Name = "toolStripSeparatorGroupFolder1";
            resources.ApplyResources(this.toolStripSeparatorGroupFolder1, "toolStripSeparatorGroupFolder1");
            // 
            // toolStripMenuItemGroupFolderPaste
            // 
            this.toolStripMenuItemGroupFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemGroupFolderPaste, "toolStripMenuItemGroupFolderPaste");
            this.toolStripMenuItemGroupFolderPaste.Name = "toolStripMenuItemGroupFolderPaste";
            this.toolStripMenuItemGroupFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripLayoutGroup
            // 
            this.contextMenuStripLayoutGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLayoutGroupAddNew,
            this.toolStripSeparatorLayoutGroup1,
            this.toolStripMenuItemLayoutGroupCut,
            this.toolStripMenuItemLayoutGroupCopy,
            this.toolStripMenuItemLayoutGroupPaste,
            this.toolStripMenuItemLayoutGroupDelete});
            this.contextMenuStripLayoutGroup.Name = "contextMenuStripLayoutGroup";
            resources.ApplyResources(this.contextMenuStripLayoutGroup, "contextMenuStripLayoutGroup");
            this.contextMenuStripLayoutGroup.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLayoutGroup_Opening);
            // 
            // toolStripMenuItemLayoutGroupAddNew
            // 
            this.toolStripMenuItemLayoutGroupAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewLayout;
            resources.ApplyResources(this.toolStripMenuItemLayoutGroupAddNew, "toolStripMenuItemLayoutGroupAddNew");
            this.toolStripMenuItemLayoutGroupAddNew.Name = "toolStripMenuItemLayoutGroupAddNew";
            this.toolStripMenuItemLayoutGroupAddNew.Click += new System.EventHandler(this.GroupAddNewLayout_Click);
            // 
            // toolStripSeparatorLayoutGroup1
            // 
            this.toolStripSeparatorLayoutGroup1.Name = "toolStripSeparatorLayoutGroup1";
            resources.ApplyResources(this.toolStripSeparatorLayoutGroup1, "toolStripSeparatorLayoutGroup1");
            // 
            // toolStripMenuItemLayoutGroupCut
            // 
            this.toolStripMenuItemLayoutGroupCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemLayoutGroupCut, "toolStripMenuItemLayoutGroupCut");
            this.toolStripMenuItemLayoutGroupCut.Name = "toolStripMenuItemLayoutGroupCut";
            this.toolStripMenuItemLayoutGroupCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemLayoutGroupCopy
            // 
            this.toolStripMenuItemLayoutGroupCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemLayoutGroupCopy, "toolStripMenuItemLayoutGroupCopy");
            this.toolStripMenuItemLayoutGroupCopy.Name = "toolStripMenuItemLayoutGroupCopy";
            this.toolStripMenuItemLayoutGroupCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemLayoutGroupPaste
            // 
            this.toolStripMenuItemLayoutGroupPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemLayoutGroupPaste, "toolStripMenuItemLayoutGroupPaste");
            this.toolStripMenuItemLayoutGroupPaste.Name = "toolStripMenuItemLayoutGroupPaste";
            this.toolStripMenuItemLayoutGroupPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // toolStripMenuItemLayoutGroupDelete
            // 
            this.toolStripMenuItemLayoutGroupDelete.AccessibleRole = System.Windows.Forms.AccessibleRole.None;
            this.toolStripMenuItemLayoutGroupDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemLayoutGroupDelete, "toolStripMenuItemLayoutGroupDelete");
            this.toolStripMenuItemLayoutGroupDelete.Name = "toolStripMenuItemLayoutGroupDelete";
            this.toolStripMenuItemLayoutGroupDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripPreset
            // 
            this.contextMenuStripPreset.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPresetOpen,
            this.toolStripSeparatorPreset1,
            this.toolStripMenuItemPresetDelete});
            this.contextMenuStripPreset.Name = "contextMenuStripPreset";
            resources.ApplyResources(this.contextMenuStripPreset, "contextMenuStripPreset");
            this.contextMenuStripPreset.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPreset_Opening);
            // 
            // toolStripMenuItemPresetOpen
            // 
            this.toolStripMenuItemPresetOpen.Name = "toolStripMenuItemPresetOpen";
            resources.ApplyResources(this.toolStripMenuItemPresetOpen, "toolStripMenuItemPresetOpen");
            this.toolStripMenuItemPresetOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorPreset1
            // 
            this.toolStripSeparatorPreset1.Name = "toolStripSeparatorPreset1";
            resources.ApplyResources(this.toolStripSeparatorPreset1, "toolStripSeparatorPreset1");
            // 
            // toolStripMenuItemPresetDelete
            // 
            this.toolStripMenuItemPresetDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemPresetDelete, "toolStripMenuItemPresetDelete");
            this.toolStripMenuItemPresetDelete.Name = "toolStripMenuItemPresetDelete";
            this.toolStripMenuItemPresetDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripProject
            // 
            this.contextMenuStripProject.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProjectPaste,
            this.toolStripSeparatorProject1,
            this.toolStripMenuItemProjectAddNew,
            this.toolStripSeparatorProject2,
            this.toolStripMenuItemProjectSettings,
            this.toolStripMenuItemLayoutDefaultSettings});
            this.contextMenuStripProject.Name = "contextMenuStripProject";
            resources.ApplyResources(this.contextMenuStripProject, "contextMenuStripProject");
            this.contextMenuStripProject.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripProject_Opening);
            // 
            // toolStripMenuItemProjectPaste
            // 
            this.toolStripMenuItemProjectPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemProjectPaste, "toolStripMenuItemProjectPaste");
            this.toolStripMenuItemProjectPaste.Name = "toolStripMenuItemProjectPaste";
            this.toolStripMenuItemProjectPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // toolStripSeparatorProject1
            // 
            this.toolStripSeparatorProject1.Name = "toolStripSeparatorProject1";
            resources.ApplyResources(this.toolStripSeparatorProject1, "toolStripSeparatorProject1");
            // 
            // toolStripMenuItemProjectAddNew
            // 
            this.toolStripMenuItemProjectAddNew.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProjectAddNewPresetLayout,
            this.toolStripMenuItemProjectAddNewGroup,
            this.toolStripMenuItemProjectAddNewFolder,
            this.toolStripMenuItemProjectAddNewTemplate,
            this.toolStripMenuItemProjectAddNewPresetData,
            this.toolStripMenuItemProjectAddNewLayout,
            this.toolStripMenuItemProjectAddNewTable,
            this.toolStripMenuItemProjectAddNewGraphicTable,
            this.toolStripMenuItemProjectAddNewGraphic,
            this.toolStripMenuItemProjectAddNewExChar,
            this.toolStripMenuItemProjectAddNewInternal});
            this.toolStripMenuItemProjectAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNew;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNew, "toolStripMenuItemProjectAddNew");
            this.toolStripMenuItemProjectAddNew.Name = "toolStripMenuItemProjectAddNew";
            // 
            // toolStripMenuItemProjectAddNewPresetLayout
            // 
            this.toolStripMenuItemProjectAddNewPresetLayout.Image = global::SylaRio.Properties.Resources.MenuAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewPresetLayout, "toolStripMenuItemProjectAddNewPresetLayout");
            this.toolStripMenuItemProjectAddNewPresetLayout.Name = "toolStripMenuItemProjectAddNewPresetLayout";
            this.toolStripMenuItemProjectAddNewPresetLayout.Click += new System.EventHandler(this.AddNewPresetLayout_Click);
            // 
            // toolStripMenuItemProjectAddNewGroup
            // 
            this.toolStripMenuItemProjectAddNewGroup.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewGroup, "toolStripMenuItemProjectAddNewGroup");
            this.toolStripMenuItemProjectAddNewGroup.Name = "toolStripMenuItemProjectAddNewGroup";
            this.toolStripMenuItemProjectAddNewGroup.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemProjectAddNewFolder
            // 
            this.toolStripMenuItemProjectAddNewFolder.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewFolder, "toolStripMenuItemProjectAddNewFolder");
            this.toolStripMenuItemProjectAddNewFolder.Name = "toolStripMenuItemProjectAddNewFolder";
            this.toolStripMenuItemProjectAddNewFolder.Click += new System.EventHandler(this.AddNewGroup_Click);
            // 
            // toolStripMenuItemProjectAddNewTemplate
            // 
            this.toolStripMenuItemProjectAddNewTemplate.Image = global::SylaRio.Properties.Resources.MenuAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewTemplate, "toolStripMenuItemProjectAddNewTemplate");
            this.toolStripMenuItemProjectAddNewTemplate.Name = "toolStripMenuItemProjectAddNewTemplate";
            this.toolStripMenuItemProjectAddNewTemplate.Click += new System.EventHandler(this.AddNewTemplate_Click);
            // 
            // toolStripMenuItemProjectAddNewPresetData
            // 
            this.toolStripMenuItemProjectAddNewPresetData.Image = global::SylaRio.Properties.Resources.MenuAddNewPreset;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewPresetData, "toolStripMenuItemProjectAddNewPresetData");
            this.toolStripMenuItemProjectAddNewPresetData.Name = "toolStripMenuItemProjectAddNewPresetData";
            this.toolStripMenuItemProjectAddNewPresetData.Click += new System.EventHandler(this.AddNewPresetData_Click);
            // 
            // toolStripMenuItemProjectAddNewLayout
            // 
            this.toolStripMenuItemProjectAddNewLayout.Image = global::SylaRio.Properties.Resources.MenuAddNewLayout;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewLayout, "toolStripMenuItemProjectAddNewLayout");
            this.toolStripMenuItemProjectAddNewLayout.Name = "toolStripMenuItemProjectAddNewLayout";
            this.toolStripMenuItemProjectAddNewLayout.Click += new System.EventHandler(this.AddNewLayout_Click);
            // 
            // toolStripMenuItemProjectAddNewTable
            // 
            this.toolStripMenuItemProjectAddNewTable.Image = global::SylaRio.Properties.Resources.MenuAddNewTable;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewTable, "toolStripMenuItemProjectAddNewTable");
            this.toolStripMenuItemProjectAddNewTable.Name = "toolStripMenuItemProjectAddNewTable";
            this.toolStripMenuItemProjectAddNewTable.Click += new System.EventHandler(this.AddNewTable_Click);
            // 
            // toolStripMenuItemProjectAddNewGraphicTable
            // 
            this.toolStripMenuItemProjectAddNewGraphicTable.Image = global::SylaRio.Properties.Resources.MenuAddNewGraphicTable;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewGraphicTable, "toolStripMenuItemProjectAddNewGraphicTable");
            this.toolStripMenuItemProjectAddNewGraphicTable.Name = "toolStripMenuItemProjectAddNewGraphicTable";
            this.toolStripMenuItemProjectAddNewGraphicTable.Click += new System.EventHandler(this.AddNewGraphicTable_Click);
            // 
            // toolStripMenuItemProjectAddNewGraphic
            // 
            this.toolStripMenuItemProjectAddNewGraphic.Image = global::SylaRio.Properties.Resources.MenuAddNewGraphic;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewGraphic, "toolStripMenuItemProjectAddNewGraphic");
            this.toolStripMenuItemProjectAddNewGraphic.Name = "toolStripMenuItemProjectAddNewGraphic";
            this.toolStripMenuItemProjectAddNewGraphic.Click += new System.EventHandler(this.AddNewGraphic_Click);
            // 
            // toolStripMenuItemProjectAddNewExChar
            // 
            this.toolStripMenuItemProjectAddNewExChar.Image = global::SylaRio.Properties.Resources.MenuAddNewExChar;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewExChar, "toolStripMenuItemProjectAddNewExChar");
            this.toolStripMenuItemProjectAddNewExChar.Name = "toolStripMenuItemProjectAddNewExChar";
            this.toolStripMenuItemProjectAddNewExChar.Click += new System.EventHandler(this.AddNewExChar_Click);
            // 
            // toolStripMenuItemProjectAddNewInternal
            // 
            this.toolStripMenuItemProjectAddNewInternal.Image = global::SylaRio.Properties.Resources.MenuAddNewInternal;
            resources.ApplyResources(this.toolStripMenuItemProjectAddNewInternal, "toolStripMenuItemProjectAddNewInternal");
            this.toolStripMenuItemProjectAddNewInternal.Name = "toolStripMenuItemProjectAddNewInternal";
            this.toolStripMenuItemProjectAddNewInternal.Click += new System.EventHandler(this.AddNewInternal_Click);
            // 
            // toolStripSeparatorProject2
            // 
            this.toolStripSeparatorProject2.Name = "toolStripSeparatorProject2";
            resources.ApplyResources(this.toolStripSeparatorProject2, "toolStripSeparatorProject2");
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
            // contextMenuStripTable
            // 
            this.contextMenuStripTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTableDefinition,
            this.toolStripMenuItemTableOpen,
            this.toolStripSeparatorTable1,
            this.toolStripMenuItemTableCut,
            this.toolStripMenuItemTableCopy,
            this.toolStripMenuItemTableDelete});
            this.contextMenuStripTable.Name = "contextMenuStripTable";
            resources.ApplyResources(this.contextMenuStripTable, "contextMenuStripTable");
            this.contextMenuStripTable.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTable_Opening);
            // 
            // toolStripMenuItemTableDefinition
            // 
            this.toolStripMenuItemTableDefinition.Name = "toolStripMenuItemTableDefinition";
            resources.ApplyResources(this.toolStripMenuItemTableDefinition, "toolStripMenuItemTableDefinition");
            this.toolStripMenuItemTableDefinition.Click += new System.EventHandler(this.UserTableDefinition_Click);
            // 
            // toolStripMenuItemTableOpen
            // 
            this.toolStripMenuItemTableOpen.Name = "toolStripMenuItemTableOpen";
            resources.ApplyResources(this.toolStripMenuItemTableOpen, "toolStripMenuItemTableOpen");
            this.toolStripMenuItemTableOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorTable1
            // 
            this.toolStripSeparatorTable1.Name = "toolStripSeparatorTable1";
            resources.ApplyResources(this.toolStripSeparatorTable1, "toolStripSeparatorTable1");
            // 
            // toolStripMenuItemTableCut
            // 
            this.toolStripMenuItemTableCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemTableCut, "toolStripMenuItemTableCut");
            this.toolStripMenuItemTableCut.Name = "toolStripMenuItemTableCut";
            this.toolStripMenuItemTableCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemTableCopy
            // 
            this.toolStripMenuItemTableCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemTableCopy, "toolStripMenuItemTableCopy");
            this.toolStripMenuItemTableCopy.Name = "toolStripMenuItemTableCopy";
            this.toolStripMenuItemTableCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemTableDelete
            // 
            this.toolStripMenuItemTableDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemTableDelete, "toolStripMenuItemTableDelete");
            this.toolStripMenuItemTableDelete.Name = "toolStripMenuItemTableDelete";
            this.toolStripMenuItemTableDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripTableFolder
            // 
            this.contextMenuStripTableFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTableFolderAddNewTable,
            this.toolStripMenuItemTableFolderAddNewGraphicTable,
            this.toolStripSeparatorTableFolder1,
            this.toolStripMenuItemTableFolderPaste});
            this.contextMenuStripTableFolder.Name = "contextMenuStripTableFolder";
            resources.ApplyResources(this.contextMenuStripTableFolder, "contextMenuStripTableFolder");
            this.contextMenuStripTableFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTableFolder_Opening);
            // 
            // toolStripMenuItemTableFolderAddNewTable
            // 
            this.toolStripMenuItemTableFolderAddNewTable.Image = global::SylaRio.Properties.Resources.MenuAddNewTable;
            resources.ApplyResources(this.toolStripMenuItemTableFolderAddNewTable, "toolStripMenuItemTableFolderAddNewTable");
            this.toolStripMenuItemTableFolderAddNewTable.Name = "toolStripMenuItemTableFolderAddNewTable";
            this.toolStripMenuItemTableFolderAddNewTable.Click += new System.EventHandler(this.AddNewTable_Click);
            // 
            // toolStripMenuItemTableFolderAddNewGraphicTable
            // 
            this.toolStripMenuItemTableFolderAddNewGraphicTable.Image = global::SylaRio.Properties.Resources.MenuAddNewGraphicTable;
            resources.ApplyResources(this.toolStripMenuItemTableFolderAddNewGraphicTable, "toolStripMenuItemTableFolderAddNewGraphicTable");
            this.toolStripMenuItemTableFolderAddNewGraphicTable.Name = "toolStripMenuItemTableFolderAddNewGraphicTable";
            this.toolStripMenuItemTableFolderAddNewGraphicTable.Click += new System.EventHandler(this.AddNewGraphicTable_Click);
            // 
            // toolStripSeparatorTableFolder1
            // 
            this.toolStripSeparatorTableFolder1.Name = "toolStripSeparatorTableFolder1";
            resources.ApplyResources(this.toolStripSeparatorTableFolder1, "toolStripSeparatorTableFolder1");
            // 
            // toolStripMenuItemTableFolderPaste
            // 
            this.toolStripMenuItemTableFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemTableFolderPaste, "toolStripMenuItemTableFolderPaste");
            this.toolStripMenuItemTableFolderPaste.Name = "toolStripMenuItemTableFolderPaste";
            this.toolStripMenuItemTableFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripTemplate
            // 
            this.contextMenuStripTemplate.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTemplateOpen,
            this.toolStripSeparatorTemplate1,
            this.toolStripMenuItemTemplateDefineExternalData,
            this.toolStripMenuItemTemplateImportExternalData,
            this.toolStripSeparatorTemplate2,
            this.toolStripMenuItemTemplateAddNewPresetData,
            this.toolStripMenuItemTemplateDefineDatasetOrder,
            this.toolStripSeparatorTemplate3,
            this.toolStripMenuItemTemplateCut,
            this.toolStripMenuItemTemplateCopy,
            this.toolStripMenuItemTemplatePaste,
            this.toolStripMenuItemTemplateDelete,
            this.toolStripSeparatorTemplate4,
            this.toolStripMenuItemTemplateSettings});
            this.contextMenuStripTemplate.Name = "cmsLayout";
            resources.ApplyResources(this.contextMenuStripTemplate, "contextMenuStripTemplate");
            this.contextMenuStripTemplate.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTemplate_Opening);
            // 
            // toolStripMenuItemTemplateOpen
            // 
            this.toolStripMenuItemTemplateOpen.Name = "toolStripMenuItemTemplateOpen";
            resources.ApplyResources(this.toolStripMenuItemTemplateOpen, "toolStripMenuItemTemplateOpen");
            this.toolStripMenuItemTemplateOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorTemplate1
            // 
            this.toolStripSeparatorTemplate1.Name = "toolStripSeparatorTemplate1";
            resources.ApplyResources(this.toolStripSeparatorTemplate1, "toolStripSeparatorTemplate1");
            // 
            // toolStripMenuItemTemplateDefineExternalData
            // 
            this.toolStripMenuItemTemplateDefineExternalData.Name = "toolStripMenuItemTemplateDefineExternalData";
            resources.ApplyResources(this.toolStripMenuItemTemplateDefineExternalData, "toolStripMenuItemTemplateDefineExternalData");
            this.toolStripMenuItemTemplateDefineExternalData.Click += new System.EventHandler(this.TemplateDefineExternalData_Click);
            // 
            // toolStripMenuItemTemplateImportExternalData
            // 
            this.toolStripMenuItemTemplateImportExternalData.Name = "toolStripMenuItemTemplateImportExternalData";
            resources.ApplyResources(this.toolStripMenuItemTemplateImportExternalData, "toolStripMenuItemTemplateImportExternalData");
            this.toolStripMenuItemTemplateImportExternalData.Click += new System.EventHandler(this.TemplateImportExtraData_Click);
            // 
            // toolStripSeparatorTemplate2
            // 
            this.toolStripSeparatorTemplate2.Name = "toolStripSeparatorTemplate2";
            resources.ApplyResources(this.toolStripSeparatorTemplate2, "toolStripSeparatorTemplate2");
            // 
            // toolStripMenuItemTemplateAddNewPresetData
            // 
            this.toolStripMenuItemTemplateAddNewPresetData.Image = global::SylaRio.Properties.Resources.MenuAddNewPreset;
            resources.ApplyResources(this.toolStripMenuItemTemplateAddNewPresetData, "toolStripMenuItemTemplateAddNewPresetData");
            this.toolStripMenuItemTemplateAddNewPresetData.Name = "toolStripMenuItemTemplateAddNewPresetData";
            this.toolStripMenuItemTemplateAddNewPresetData.Click += new System.EventHandler(this.AddNewPresetData_Click);
            // 
            // toolStripMenuItemTemplateDefineDatasetOrder
            // 
            this.toolStripMenuItemTemplateDefineDatasetOrder.Name = "toolStripMenuItemTemplateDefineDatasetOrder";
            resources.ApplyResources(this.toolStripMenuItemTemplateDefineDatasetOrder, "toolStripMenuItemTemplateDefineDatasetOrder");
            this.toolStripMenuItemTemplateDefineDatasetOrder.Click += new System.EventHandler(this.TemplateDefineDatasetOrder_Click);
            // 
            // toolStripSeparatorTemplate3
            // 
            this.toolStripSeparatorTemplate3.Name = "toolStripSeparatorTemplate3";
            resources.ApplyResources(this.toolStripSeparatorTemplate3, "toolStripSeparatorTemplate3");
            // 
            // toolStripMenuItemTemplateCut
            // 
            this.toolStripMenuItemTemplateCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemTemplateCut, "toolStripMenuItemTemplateCut");
            this.toolStripMenuItemTemplateCut.Name = "toolStripMenuItemTemplateCut";
            this.toolStripMenuItemTemplateCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemTemplateCopy
            // 
            this.toolStripMenuItemTemplateCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemTemplateCopy, "toolStripMenuItemTemplateCopy");
            this.toolStripMenuItemTemplateCopy.Name = "toolStripMenuItemTemplateCopy";
            this.toolStripMenuItemTemplateCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemTemplatePaste
            // 
            this.toolStripMenuItemTemplatePaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemTemplatePaste, "toolStripMenuItemTemplatePaste");
            this.toolStripMenuItemTemplatePaste.Name = "toolStripMenuItemTemplatePaste";
            this.toolStripMenuItemTemplatePaste.Click += new System.EventHandler(this.toolStripMenuItemLayoutPaste_Click);
            // 
            // toolStripMenuItemTemplateDelete
            // 
            this.toolStripMenuItemTemplateDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemTemplateDelete, "toolStripMenuItemTemplateDelete");
            this.toolStripMenuItemTemplateDelete.Name = "toolStripMenuItemTemplateDelete";
            this.toolStripMenuItemTemplateDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripSeparatorTemplate4
            // 
            this.toolStripSeparatorTemplate4.Name = "toolStripSeparatorTemplate4";
            resources.ApplyResources(this.toolStripSeparatorTemplate4, "toolStripSeparatorTemplate4");
            // 
            // toolStripMenuItemTemplateSettings
            // 
            this.toolStripMenuItemTemplateSettings.Name = "toolStripMenuItemTemplateSettings";
            resources.ApplyResources(this.toolStripMenuItemTemplateSettings, "toolStripMenuItemTemplateSettings");
            this.toolStripMenuItemTemplateSettings.Click += new System.EventHandler(this.LayoutSettings_Click);
            // 
            // contextMenuStripTemplateFolder
            // 
            this.contextMenuStripTemplateFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTemplateFolderAddNew,
            this.toolStripSeparatorTemplateFolder1,
            this.toolStripMenuItemTemplateFolderPaste});
            this.contextMenuStripTemplateFolder.Name = "contextMenuStripTemplateFolder";
            resources.ApplyResources(this.contextMenuStripTemplateFolder, "contextMenuStripTemplateFolder");
            this.contextMenuStripTemplateFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTemplateFolder_Opening);
            // 
            // toolStripMenuItemTemplateFolderAddNew
            // 
            this.toolStripMenuItemTemplateFolderAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemTemplateFolderAddNew, "toolStripMenuItemTemplateFolderAddNew");
            this.toolStripMenuItemTemplateFolderAddNew.Name = "toolStripMenuItemTemplateFolderAddNew";
            this.toolStripMenuItemTemplateFolderAddNew.Click += new System.EventHandler(this.AddNewTemplate_Click);
            // 
            // toolStripSeparatorTemplateFolder1
            // 
            this.toolStripSeparatorTemplateFolder1.Name = "toolStripSeparatorTemplateFolder1";
            resources.ApplyResources(this.toolStripSeparatorTemplateFolder1, "toolStripSeparatorTemplateFolder1");
            // 
            // toolStripMenuItemTemplateFolderPaste
            // 
            this.toolStripMenuItemTemplateFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemTemplateFolderPaste, "toolStripMenuItemTemplateFolderPaste");
            this.toolStripMenuItemTemplateFolderPaste.Name = "toolStripMenuItemTemplateFolderPaste";
            this.toolStripMenuItemTemplateFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripTemplateGroup
            // 
            this.contextMenuStripTemplateGroup.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemTemplateGroupCopy});
            this.contextMenuStripTemplateGroup.Name = "contextMenuStripTemplateGroup";
            resources.ApplyResources(this.contextMenuStripTemplateGroup, "contextMenuStripTemplateGroup");
            this.contextMenuStripTemplateGroup.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripTemplateGroup_Opening);
            // 
            // toolStripMenuItemTemplateGroupCopy
            // 
            this.toolStripMenuItemTemplateGroupCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemTemplateGroupCopy, "toolStripMenuItemTemplateGroupCopy");
            this.toolStripMenuItemTemplateGroupCopy.Name = "toolStripMenuItemTemplateGroupCopy";
            this.toolStripMenuItemTemplateGroupCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripLayoutCount
            // 
            resources.ApplyResources(this.toolStripLayoutCount, "toolStripLayoutCount");
            this.toolStripLayoutCount.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLayoutCount.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripLayoutCount.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabelLayoutCount,
            this.toolStripButtonMoveUp,
            this.toolStripButtonMoveDown});
            this.toolStripLayoutCount.Name = "toolStripLayoutCount";
            // 
            // toolStripLabelLayoutCount
            // 
            this.toolStripLabelLayoutCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripLabelLayoutCount.Name = "toolStripLabelLayoutCount";
            resources.ApplyResources(this.toolStripLabelLayoutCount, "toolStripLabelLayoutCount");
            // 
            // toolStripButtonMoveUp
            // 
            this.toolStripButtonMoveUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonMoveUp, "toolStripButtonMoveUp");
            this.toolStripButtonMoveUp.Name = "toolStripButtonMoveUp";
            this.toolStripButtonMoveUp.Click += new System.EventHandler(this.toolStripButtonMoveUp_Click);
            // 
            // toolStripButtonMoveDown
            // 
            this.toolStripButtonMoveDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonMoveDown, "toolStripButtonMoveDown");
            this.toolStripButtonMoveDown.Name = "toolStripButtonMoveDown";
            this.toolStripButtonMoveDown.Click += new System.EventHandler(this.toolStripButtonMoveDown_Click);
            // 
            // toolStripView
            // 
            this.toolStripView.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripView.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripSplitButtonView,
            this.toolStripButtonCategoryFilter});
            resources.ApplyResources(this.toolStripView, "toolStripView");
            this.toolStripView.Name = "toolStripView";
            // 
            // toolStripSplitButtonView
            // 
            this.toolStripSplitButtonView.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemProjectView,
            this.toolStripMenuItemCategoryView,
            this.toolStripSeparatorView1,
            this.toolStripMenuItemPresetLayoutView,
            this.toolStripMenuItemTemplateView,
            this.toolStripMenuItemPresetDataView,
            this.toolStripMenuItemLayoutView,
            this.toolStripMenuItemTableView,
            this.toolStripMenuItemGraphicView,
            this.toolStripMenuItemExCharView,
            this.toolStripMenuItemInternalView});
            resources.ApplyResources(this.toolStripSplitButtonView, "toolStripSplitButtonView");
            this.toolStripSplitButtonView.Name = "toolStripSplitButtonView";
            this.toolStripSplitButtonView.MouseDown += new System.Windows.Forms.MouseEventHandler(this.toolStripSplitButtonView_MouseDown);
            // 
            // toolStripMenuItemProjectView
            // 
            this.toolStripMenuItemProjectView.Image = global::SylaRio.Properties.Resources.Project22;
            resources.ApplyResources(this.toolStripMenuItemProjectView, "toolStripMenuItemProjectView");
            this.toolStripMenuItemProjectView.Name = "toolStripMenuItemProjectView";
            this.toolStripMenuItemProjectView.Click += new System.EventHandler(this.toolStripMenuItemProjectView_Click);
            // 
            // toolStripMenuItemCategoryView
            // 
            this.toolStripMenuItemCategoryView.Image = global::SylaRio.Properties.Resources.Category22;
            resources.ApplyResources(this.toolStripMenuItemCategoryView, "toolStripMenuItemCategoryView");
            this.toolStripMenuItemCategoryView.Name = "toolStripMenuItemCategoryView";
            this.toolStripMenuItemCategoryView.Click += new System.EventHandler(this.toolStripMenuItemCategoryView_Click);
            // 
            // toolStripSeparatorView1
            // 
            this.toolStripSeparatorView1.Name = "toolStripSeparatorView1";
            resources.ApplyResources(this.toolStripSeparatorView1, "toolStripSeparatorView1");
            // 
            // toolStripMenuItemPresetLayoutView
            // 
            this.toolStripMenuItemPresetLayoutView.Image = global::SylaRio.Properties.Resources.Template22;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutView, "toolStripMenuItemPresetLayoutView");
            this.toolStripMenuItemPresetLayoutView.Name = "toolStripMenuItemPresetLayoutView";
            this.toolStripMenuItemPresetLayoutView.Click += new System.EventHandler(this.toolStripMenuItemPresetLayoutView_Click);
            // 
            // toolStripMenuItemTemplateView
            // 
            this.toolStripMenuItemTemplateView.Image = global::SylaRio.Properties.Resources.Template22;
            resources.ApplyResources(this.toolStripMenuItemTemplateView, "toolStripMenuItemTemplateView");
            this.toolStripMenuItemTemplateView.Name = "toolStripMenuItemTemplateView";
            this.toolStripMenuItemTemplateView.Click += new System.EventHandler(this.toolStripMenuItemTemplateView_Click);
            // 
            // toolStripMenuItemPresetDataView
            // 
            this.toolStripMenuItemPresetDataView.Image = global::SylaRio.Properties.Resources.Preset22;
            resources.ApplyResources(this.toolStripMenuItemPresetDataView, "toolStripMenuItemPresetDataView");
            this.toolStripMenuItemPresetDataView.Name = "toolStripMenuItemPresetDataView";
            this.toolStripMenuItemPresetDataView.Click += new System.EventHandler(this.toolStripMenuItemPresetDataView_Click);
            // 
            // toolStripMenuItemLayoutView
            // 
            this.toolStripMenuItemLayoutView.Image = global::SylaRio.Properties.Resources.Layout22;
            resources.ApplyResources(this.toolStripMenuItemLayoutView, "toolStripMenuItemLayoutView");
            this.toolStripMenuItemLayoutView.Name = "toolStripMenuItemLayoutView";
            this.toolStripMenuItemLayoutView.Click += new System.EventHandler(this.toolStripMenuItemLayoutView_Click);
            // 
            // toolStripMenuItemTableView
            // 
            this.toolStripMenuItemTableView.Image = global::SylaRio.Properties.Resources.Table22;
            resources.ApplyResources(this.toolStripMenuItemTableView, "toolStripMenuItemTableView");
            this.toolStripMenuItemTableView.Name = "toolStripMenuItemTableView";
            this.toolStripMenuItemTableView.Click += new System.EventHandler(this.toolStripMenuItemTableView_Click);
            // 
            // toolStripMenuItemGraphicView
            // 
            this.toolStripMenuItemGraphicView.Image = global::SylaRio.Properties.Resources.Graphic22;
            resources.ApplyResources(this.toolStripMenuItemGraphicView, "toolStripMenuItemGraphicView");
            this.toolStripMenuItemGraphicView.Name = "toolStripMenuItemGraphicView";
            this.toolStripMenuItemGraphicView.Click += new System.EventHandler(this.toolStripMenuItemGraphicView_Click);
            // 
            // toolStripMenuItemExCharView
            // 
            this.toolStripMenuItemExCharView.Image = global::SylaRio.Properties.Resources.ExChar22;
            resources.ApplyResources(this.toolStripMenuItemExCharView, "toolStripMenuItemExCharView");
            this.toolStripMenuItemExCharView.Name = "toolStripMenuItemExCharView";
            this.toolStripMenuItemExCharView.Click += new System.EventHandler(this.toolStripMenuItemExCharView_Click);
            // 
            // toolStripMenuItemInternalView
            // 
            this.toolStripMenuItemInternalView.Image = global::SylaRio.Properties.Resources.InternalFolder22;
            resources.ApplyResources(this.toolStripMenuItemInternalView, "toolStripMenuItemInternalView");
            this.toolStripMenuItemInternalView.Name = "toolStripMenuItemInternalView";
            this.toolStripMenuItemInternalView.Click += new System.EventHandler(this.toolStripMenuItemInternalView_Click);
            // 
            // toolStripButtonCategoryFilter
            // 
            this.toolStripButtonCategoryFilter.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.toolStripButtonCategoryFilter.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonCategoryFilter.Image = global::SylaRio.Properties.Resources.FilterOff;
            resources.ApplyResources(this.toolStripButtonCategoryFilter, "toolStripButtonCategoryFilter");
            this.toolStripButtonCategoryFilter.Name = "toolStripButtonCategoryFilter";
            this.toolStripButtonCategoryFilter.Click += new System.EventHandler(this.toolStripButtonCategoryFilter_Click);
            // 
            // contextMenuStripLayoutFolder
            // 
            this.contextMenuStripLayoutFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLayoutFolderAddNew,
            this.toolStripSeparatorLayoutFolder1,
            this.toolStripMenuItemLayoutFolderPaste});
            this.contextMenuStripLayoutFolder.Name = "contextMenuStripLayoutFolder";
            resources.ApplyResources(this.contextMenuStripLayoutFolder, "contextMenuStripLayoutFolder");
            this.contextMenuStripLayoutFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLayoutFolder_Opening);
            // 
            // toolStripMenuItemLayoutFolderAddNew
            // 
            this.toolStripMenuItemLayoutFolderAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewLayout;
            resources.ApplyResources(this.toolStripMenuItemLayoutFolderAddNew, "toolStripMenuItemLayoutFolderAddNew");
            this.toolStripMenuItemLayoutFolderAddNew.Name = "toolStripMenuItemLayoutFolderAddNew";
            this.toolStripMenuItemLayoutFolderAddNew.Click += new System.EventHandler(this.AddNewLayout_Click);
            // 
            // toolStripSeparatorLayoutFolder1
            // 
            this.toolStripSeparatorLayoutFolder1.Name = "toolStripSeparatorLayoutFolder1";
            resources.ApplyResources(this.toolStripSeparatorLayoutFolder1, "toolStripSeparatorLayoutFolder1");
            // 
            // toolStripMenuItemLayoutFolderPaste
            // 
            this.toolStripMenuItemLayoutFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemLayoutFolderPaste, "toolStripMenuItemLayoutFolderPaste");
            this.toolStripMenuItemLayoutFolderPaste.Name = "toolStripMenuItemLayoutFolderPaste";
            this.toolStripMenuItemLayoutFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripPresetFolder
            // 
            this.contextMenuStripPresetFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPresetFolderAddNew});
            this.contextMenuStripPresetFolder.Name = "contextMenuStripPresetFolder";
            resources.ApplyResources(this.contextMenuStripPresetFolder, "contextMenuStripPresetFolder");
            this.contextMenuStripPresetFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPresetFolder_Opening);
            // 
            // toolStripMenuItemPresetFolderAddNew
            // 
            this.toolStripMenuItemPresetFolderAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewPreset;
            resources.ApplyResources(this.toolStripMenuItemPresetFolderAddNew, "toolStripMenuItemPresetFolderAddNew");
            this.toolStripMenuItemPresetFolderAddNew.Name = "toolStripMenuItemPresetFolderAddNew";
            this.toolStripMenuItemPresetFolderAddNew.Click += new System.EventHandler(this.AddNewPresetData_Click);
            // 
            // contextMenuStripPresetTable
            // 
            this.contextMenuStripPresetTable.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPresetTableOpen,
            this.toolStripSeparatorPresetTable1,
            this.toolStripMenuItemPresetTableDefinition});
            this.contextMenuStripPresetTable.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStripPresetTable, "contextMenuStripPresetTable");
            // 
            // toolStripMenuItemPresetTableOpen
            // 
            this.toolStripMenuItemPresetTableOpen.Name = "toolStripMenuItemPresetTableOpen";
            resources.ApplyResources(this.toolStripMenuItemPresetTableOpen, "toolStripMenuItemPresetTableOpen");
            this.toolStripMenuItemPresetTableOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorPresetTable1
            // 
            this.toolStripSeparatorPresetTable1.Name = "toolStripSeparatorPresetTable1";
            resources.ApplyResources(this.toolStripSeparatorPresetTable1, "toolStripSeparatorPresetTable1");
            // 
            // toolStripMenuItemPresetTableDefinition
            // 
            this.toolStripMenuItemPresetTableDefinition.Name = "toolStripMenuItemPresetTableDefinition";
            resources.ApplyResources(this.toolStripMenuItemPresetTableDefinition, "toolStripMenuItemPresetTableDefinition");
            this.toolStripMenuItemPresetTableDefinition.Click += new System.EventHandler(this.PresetTableDefinition_Click);
            // 
            // contextMenuStripPresetLayoutFolder
            // 
            this.contextMenuStripPresetLayoutFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPresetLayoutFolderAddNew,
            this.toolStripSeparatorPresetLayoutFolder1,
            this.toolStripMenuItemPresetLayoutFolderPaste});
            this.contextMenuStripPresetLayoutFolder.Name = "contextMenuStripPresetLayoutFolder";
            resources.ApplyResources(this.contextMenuStripPresetLayoutFolder, "contextMenuStripPresetLayoutFolder");
            this.contextMenuStripPresetLayoutFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPresetLayoutFolder_Opening);
            // 
            // toolStripMenuItemPresetLayoutFolderAddNew
            // 
            this.toolStripMenuItemPresetLayoutFolderAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewTemplate;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutFolderAddNew, "toolStripMenuItemPresetLayoutFolderAddNew");
            this.toolStripMenuItemPresetLayoutFolderAddNew.Name = "toolStripMenuItemPresetLayoutFolderAddNew";
            this.toolStripMenuItemPresetLayoutFolderAddNew.Click += new System.EventHandler(this.AddNewPresetLayout_Click);
            // 
            // toolStripSeparatorPresetLayoutFolder1
            // 
            this.toolStripSeparatorPresetLayoutFolder1.Name = "toolStripSeparatorPresetLayoutFolder1";
            resources.ApplyResources(this.toolStripSeparatorPresetLayoutFolder1, "toolStripSeparatorPresetLayoutFolder1");
            // 
            // toolStripMenuItemPresetLayoutFolderPaste
            // 
            this.toolStripMenuItemPresetLayoutFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutFolderPaste, "toolStripMenuItemPresetLayoutFolderPaste");
            this.toolStripMenuItemPresetLayoutFolderPaste.Name = "toolStripMenuItemPresetLayoutFolderPaste";
            this.toolStripMenuItemPresetLayoutFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripPresetLayout
            // 
            this.contextMenuStripPresetLayout.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemPresetLayoutOpen,
            this.toolStripSeparatorPresetLayout1,
            this.toolStripMenuItemPresetLayoutCut,
            this.toolStripMenuItemPresetLayoutCopy,
            this.toolStripMenuItemPresetLayoutPaste,
            this.toolStripMenuItemPresetLayoutDelete,
            this.toolStripSeparatorPresetLayout2,
            this.toolStripMenuItemPresetLayoutSettings});
            this.contextMenuStripPresetLayout.Name = "contextMenuStripPresetLayout";
            resources.ApplyResources(this.contextMenuStripPresetLayout, "contextMenuStripPresetLayout");
            this.contextMenuStripPresetLayout.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPresetLayout_Opening);
            // 
            // toolStripMenuItemPresetLayoutOpen
            // 
            this.toolStripMenuItemPresetLayoutOpen.Name = "toolStripMenuItemPresetLayoutOpen";
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutOpen, "toolStripMenuItemPresetLayoutOpen");
            this.toolStripMenuItemPresetLayoutOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorPresetLayout1
            // 
            this.toolStripSeparatorPresetLayout1.Name = "toolStripSeparatorPresetLayout1";
            resources.ApplyResources(this.toolStripSeparatorPresetLayout1, "toolStripSeparatorPresetLayout1");
            // 
            // toolStripMenuItemPresetLayoutCut
            // 
            this.toolStripMenuItemPresetLayoutCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutCut, "toolStripMenuItemPresetLayoutCut");
            this.toolStripMenuItemPresetLayoutCut.Name = "toolStripMenuItemPresetLayoutCut";
            this.toolStripMenuItemPresetLayoutCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemPresetLayoutCopy
            // 
            this.toolStripMenuItemPresetLayoutCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutCopy, "toolStripMenuItemPresetLayoutCopy");
            this.toolStripMenuItemPresetLayoutCopy.Name = "toolStripMenuItemPresetLayoutCopy";
            this.toolStripMenuItemPresetLayoutCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemPresetLayoutPaste
            // 
            this.toolStripMenuItemPresetLayoutPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutPaste, "toolStripMenuItemPresetLayoutPaste");
            this.toolStripMenuItemPresetLayoutPaste.Name = "toolStripMenuItemPresetLayoutPaste";
            this.toolStripMenuItemPresetLayoutPaste.Click += new System.EventHandler(this.toolStripMenuItemLayoutPaste_Click);
            // 
            // toolStripMenuItemPresetLayoutDelete
            // 
            this.toolStripMenuItemPresetLayoutDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutDelete, "toolStripMenuItemPresetLayoutDelete");
            this.toolStripMenuItemPresetLayoutDelete.Name = "toolStripMenuItemPresetLayoutDelete";
            this.toolStripMenuItemPresetLayoutDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripSeparatorPresetLayout2
            // 
            this.toolStripSeparatorPresetLayout2.Name = "toolStripSeparatorPresetLayout2";
            resources.ApplyResources(this.toolStripSeparatorPresetLayout2, "toolStripSeparatorPresetLayout2");
            // 
            // toolStripMenuItemPresetLayoutSettings
            // 
            this.toolStripMenuItemPresetLayoutSettings.Name = "toolStripMenuItemPresetLayoutSettings";
            resources.ApplyResources(this.toolStripMenuItemPresetLayoutSettings, "toolStripMenuItemPresetLayoutSettings");
            this.toolStripMenuItemPresetLayoutSettings.Click += new System.EventHandler(this.LayoutSettings_Click);
            // 
            // contextMenuStripFirmware
            // 
            this.contextMenuStripFirmware.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemFirmwareDelete});
            this.contextMenuStripFirmware.Name = "contextMenuStripPreset";
            resources.ApplyResources(this.contextMenuStripFirmware, "contextMenuStripFirmware");
            // 
            // toolStripMenuItemFirmwareDelete
            // 
            this.toolStripMenuItemFirmwareDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemFirmwareDelete, "toolStripMenuItemFirmwareDelete");
            this.toolStripMenuItemFirmwareDelete.Name = "toolStripMenuItemFirmwareDelete";
            this.toolStripMenuItemFirmwareDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripCategory
            // 
            this.toolStripCategory.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonBreadcrumbLarge,
            this.toolStripLabelBreadcrumbSeparator1,
            this.toolStripButtonBreadcrumbMiddle,
            this.toolStripLabelBreadcrumbSeparator2,
            this.toolStripButtonBreadcrumbSmall});
            resources.ApplyResources(this.toolStripCategory, "toolStripCategory");
            this.toolStripCategory.Name = "toolStripCategory";
            // 
            // toolStripButtonBreadcrumbLarge
            // 
            this.toolStripButtonBreadcrumbLarge.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonBreadcrumbLarge, "toolStripButtonBreadcrumbLarge");
            this.toolStripButtonBreadcrumbLarge.Name = "toolStripButtonBreadcrumbLarge";
            this.toolStripButtonBreadcrumbLarge.Overflow = System.Windows.Forms.ToolStripItemOverflow.Never;
            this.toolStripButtonBreadcrumbLarge.Click += new System.EventHandler(this.toolStripButtonBreadcrumbLarge_Click);
            // 
            // toolStripLabelBreadcrumbSeparator1
            // 
            this.toolStripLabelBreadcrumbSeparator1.Name = "toolStripLabelBreadcrumbSeparator1";
            resources.ApplyResources(this.toolStripLabelBreadcrumbSeparator1, "toolStripLabelBreadcrumbSeparator1");
            // 
            // toolStripButtonBreadcrumbMiddle
            // 
            this.toolStripButtonBreadcrumbMiddle.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonBreadcrumbMiddle, "toolStripButtonBreadcrumbMiddle");
            this.toolStripButtonBreadcrumbMiddle.Name = "toolStripButtonBreadcrumbMiddle";
            this.toolStripButtonBreadcrumbMiddle.Click += new System.EventHandler(this.toolStripButtonBreadcrumbMiddle_Click);
            // 
            // toolStripLabelBreadcrumbSeparator2
            // 
            this.toolStripLabelBreadcrumbSeparator2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.toolStripLabelBreadcrumbSeparator2.Name = "toolStripLabelBreadcrumbSeparator2";
            resources.ApplyResources(this.toolStripLabelBreadcrumbSeparator2, "toolStripLabelBreadcrumbSeparator2");
            // 
            // toolStripButtonBreadcrumbSmall
            // 
            this.toolStripButtonBreadcrumbSmall.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            resources.ApplyResources(this.toolStripButtonBreadcrumbSmall, "toolStripButtonBreadcrumbSmall");
            this.toolStripButtonBreadcrumbSmall.Name = "toolStripButtonBreadcrumbSmall";
            this.toolStripButtonBreadcrumbSmall.Click += new System.EventHandler(this.toolStripButtonBreadcrumbSmall_Click);
            // 
            // contextMenuStripCategory
            // 
            this.contextMenuStripCategory.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCategoryCut,
            this.toolStripMenuItemCategoryCopy,
            this.toolStripMenuItemCategoryDelete});
            this.contextMenuStripCategory.Name = "contextMenuStripLayout";
            resources.ApplyResources(this.contextMenuStripCategory, "contextMenuStripCategory");
            this.contextMenuStripCategory.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripCategory_Opening);
            // 
            // toolStripMenuItemCategoryCut
            // 
            this.toolStripMenuItemCategoryCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemCategoryCut, "toolStripMenuItemCategoryCut");
            this.toolStripMenuItemCategoryCut.Name = "toolStripMenuItemCategoryCut";
            this.toolStripMenuItemCategoryCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemCategoryCopy
            // 
            this.toolStripMenuItemCategoryCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemCategoryCopy, "toolStripMenuItemCategoryCopy");
            this.toolStripMenuItemCategoryCopy.Name = "toolStripMenuItemCategoryCopy";
            this.toolStripMenuItemCategoryCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemCategoryDelete
            // 
            this.toolStripMenuItemCategoryDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemCategoryDelete, "toolStripMenuItemCategoryDelete");
            this.toolStripMenuItemCategoryDelete.Name = "toolStripMenuItemCategoryDelete";
            this.toolStripMenuItemCategoryDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripCategoryFolder
            // 
            this.contextMenuStripCategoryFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCategoryAddNew,
            this.toolStripSeparatorCategoryFolder1,
            this.toolStripMenuItemCategoryPaste});
            this.contextMenuStripCategoryFolder.Name = "contextMenuStripPresetLayoutFolder";
            resources.ApplyResources(this.contextMenuStripCategoryFolder, "contextMenuStripCategoryFolder");
            this.contextMenuStripCategoryFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripCategoryFolder_Opening);
            // 
            // toolStripMenuItemCategoryAddNew
            // 
            this.toolStripMenuItemCategoryAddNew.Image = global::SylaRio.Properties.Resources.MenuAddNewGroup;
            resources.ApplyResources(this.toolStripMenuItemCategoryAddNew, "toolStripMenuItemCategoryAddNew");
            this.toolStripMenuItemCategoryAddNew.Name = "toolStripMenuItemCategoryAddNew";
            this.toolStripMenuItemCategoryAddNew.Click += new System.EventHandler(this.AddNewCategory_Click);
            // 
            // toolStripSeparatorCategoryFolder1
            // 
            this.toolStripSeparatorCategoryFolder1.Name = "toolStripSeparatorCategoryFolder1";
            resources.ApplyResources(this.toolStripSeparatorCategoryFolder1, "toolStripSeparatorCategoryFolder1");
            // 
            // toolStripMenuItemCategoryPaste
            // 
            this.toolStripMenuItemCategoryPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemCategoryPaste, "toolStripMenuItemCategoryPaste");
            this.toolStripMenuItemCategoryPaste.Name = "toolStripMenuItemCategoryPaste";
            this.toolStripMenuItemCategoryPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // contextMenuStripLayoutItem
            // 
            this.contextMenuStripLayoutItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemLayoutItemCut,
            this.toolStripMenuItemLayoutItemCopy,
            this.toolStripMenuItemLayoutItemPaste,
            this.toolStripMenuItemLayoutItemDelete,
            this.toolStripSeparator1,
            this.toolStripMenuLayoutItemCombineCell,
            this.toolStripMenuLayoutItemSplitCell,
            this.toolStripMenuLayoutItemEqualizeRowHeight,
            this.toolStripMenuLayoutItemEqualizeColumnWidth,
            this.toolStripSeparator2,
            this.toolStripMenuItemUngroup,
            this.toolStripMenuItemLayoutItemBringToMostForward,
            this.toolStripMenuItemLayoutItemBringToMostBack,
            this.toolStripMenuItemLayoutItemBringToForward,
            this.toolStripMenuItemLayoutItemBringToBack,
            this.toolStripSeparator3,
            this.toolStripMenuItemLayoutItemChangeObjectType});
            this.contextMenuStripLayoutItem.Name = "contextMenuStripLayoutItem";
            resources.ApplyResources(this.contextMenuStripLayoutItem, "contextMenuStripLayoutItem");
            this.contextMenuStripLayoutItem.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLayoutItem_Opening);
            // 
            // toolStripMenuItemLayoutItemCut
            // 
            this.toolStripMenuItemLayoutItemCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemLayoutItemCut, "toolStripMenuItemLayoutItemCut");
            this.toolStripMenuItemLayoutItemCut.Name = "toolStripMenuItemLayoutItemCut";
            this.toolStripMenuItemLayoutItemCut.ShortcutKeyDisplayString = Strings.ApplicationCommentELabeDesigner;
            this.toolStripMenuItemLayoutItemCut.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemCut_Click);
            // 
            // toolStripMenuItemLayoutItemCopy
            // 
            this.toolStripMenuItemLayoutItemCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemLayoutItemCopy, "toolStripMenuItemLayoutItemCopy");
            this.toolStripMenuItemLayoutItemCopy.Name = "toolStripMenuItemLayoutItemCopy";
            this.toolStripMenuItemLayoutItemCopy.ShortcutKeyDisplayString = Strings.ApplicationCommentELabeDesigner;
            this.toolStripMenuItemLayoutItemCopy.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemCopy_Click);
            // 
            // toolStripMenuItemLayoutItemPaste
            // 
            this.toolStripMenuItemLayoutItemPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemLayoutItemPaste, "toolStripMenuItemLayoutItemPaste");
            this.toolStripMenuItemLayoutItemPaste.Name = "toolStripMenuItemLayoutItemPaste";
            this.toolStripMenuItemLayoutItemPaste.ShortcutKeyDisplayString = Strings.ApplicationCommentELabeDesigner;
            this.toolStripMenuItemLayoutItemPaste.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemPaste_Click);
            // 
            // toolStripMenuItemLayoutItemDelete
            // 
            this.toolStripMenuItemLayoutItemDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemLayoutItemDelete, "toolStripMenuItemLayoutItemDelete");
            this.toolStripMenuItemLayoutItemDelete.Name = "toolStripMenuItemLayoutItemDelete";
            this.toolStripMenuItemLayoutItemDelete.ShortcutKeyDisplayString = Strings.ApplicationCommentELabeDesigner;
            this.toolStripMenuItemLayoutItemDelete.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuLayoutItemCombineCell
            // 
            this.toolStripMenuLayoutItemCombineCell.Name = "toolStripMenuLayoutItemCombineCell";
            resources.ApplyResources(this.toolStripMenuLayoutItemCombineCell, "toolStripMenuLayoutItemCombineCell");
            this.toolStripMenuLayoutItemCombineCell.Click += new System.EventHandler(this.toolStripMenuLayoutItemCombineCell_Click);
            // 
            // toolStripMenuLayoutItemSplitCell
            // 
            this.toolStripMenuLayoutItemSplitCell.Name = "toolStripMenuLayoutItemSplitCell";
            resources.ApplyResources(this.toolStripMenuLayoutItemSplitCell, "toolStripMenuLayoutItemSplitCell");
            this.toolStripMenuLayoutItemSplitCell.Click += new System.EventHandler(this.toolStripMenuLayoutItemSplitCell_Click);
            // 
            // toolStripMenuLayoutItemEqualizeRowHeight
            // 
            this.toolStripMenuLayoutItemEqualizeRowHeight.Name = "toolStripMenuLayoutItemEqualizeRowHeight";
            resources.ApplyResources(this.toolStripMenuLayoutItemEqualizeRowHeight, "toolStripMenuLayoutItemEqualizeRowHeight");
            this.toolStripMenuLayoutItemEqualizeRowHeight.Click += new System.EventHandler(this.toolStripMenuLayoutItemEqualizeRowHeight_Click);
            // 
            // toolStripMenuLayoutItemEqualizeColumnWidth
            // 
            this.toolStripMenuLayoutItemEqualizeColumnWidth.Name = "toolStripMenuLayoutItemEqualizeColumnWidth";
            resources.ApplyResources(this.toolStripMenuLayoutItemEqualizeColumnWidth, "toolStripMenuLayoutItemEqualizeColumnWidth");
            this.toolStripMenuLayoutItemEqualizeColumnWidth.Click += new System.EventHandler(this.toolStripMenuLayoutItemEqualizeColumnWidth_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripMenuItemUngroup
            // 
            this.toolStripMenuItemUngroup.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuILayouttemGroup,
            this.toolStripMenuLayoutItemGroup,
            this.toolStripSeparatorGroup1,
            this.toolStripMenuLayoutItemRegroup});
            this.toolStripMenuItemUngroup.Name = "toolStripMenuItemUngroup";
            resources.ApplyResources(this.toolStripMenuItemUngroup, "toolStripMenuItemUngroup");
            // 
            // toolStripMenuILayouttemGroup
            // 
            this.toolStripMenuILayouttemGroup.Name = "toolStripMenuILayouttemGroup";
            resources.ApplyResources(this.toolStripMenuILayouttemGroup, "toolStripMenuILayouttemGroup");
            this.toolStripMenuILayouttemGroup.Click += new System.EventHandler(this.toolStripMenuLayoutItemGroup_Click);
            // 
            // toolStripMenuLayoutItemGroup
            // 
            this.toolStripMenuLayoutItemGroup.Name = "toolStripMenuLayoutItemGroup";
            resources.ApplyResources(this.toolStripMenuLayoutItemGroup, "toolStripMenuLayoutItemGroup");
            this.toolStripMenuLayoutItemGroup.Click += new System.EventHandler(this.toolStripMenuLayoutItemUngroup_Click);
            // 
            // toolStripSeparatorGroup1
            // 
            this.toolStripSeparatorGroup1.Name = "toolStripSeparatorGroup1";
            resources.ApplyResources(this.toolStripSeparatorGroup1, "toolStripSeparatorGroup1");
            // 
            // toolStripMenuLayoutItemRegroup
            // 
            this.toolStripMenuLayoutItemRegroup.Name = "toolStripMenuLayoutItemRegroup";
            resources.ApplyResources(this.toolStripMenuLayoutItemRegroup, "toolStripMenuLayoutItemRegroup");
            this.toolStripMenuLayoutItemRegroup.Click += new System.EventHandler(this.toolStripMenuLayoutItemRegroup_Click);
            // 
            // toolStripMenuItemLayoutItemBringToMostForward
            // 
            this.toolStripMenuItemLayoutItemBringToMostForward.Name = "toolStripMenuItemLayoutItemBringToMostForward";
            resources.ApplyResources(this.toolStripMenuItemLayoutItemBringToMostForward, "toolStripMenuItemLayoutItemBringToMostForward");
            this.toolStripMenuItemLayoutItemBringToMostForward.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemBringToMostForward_Click);
            // 
            // toolStripMenuItemLayoutItemBringToMostBack
            // 
            this.toolStripMenuItemLayoutItemBringToMostBack.Name = "toolStripMenuItemLayoutItemBringToMostBack";
            resources.ApplyResources(this.toolStripMenuItemLayoutItemBringToMostBack, "toolStripMenuItemLayoutItemBringToMostBack");
            this.toolStripMenuItemLayoutItemBringToMostBack.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemBringToMostBack_Click);
            // 
            // toolStripMenuItemLayoutItemBringToForward
            // 
            this.toolStripMenuItemLayoutItemBringToForward.Name = "toolStripMenuItemLayoutItemBringToForward";
            resources.ApplyResources(this.toolStripMenuItemLayoutItemBringToForward, "toolStripMenuItemLayoutItemBringToForward");
            this.toolStripMenuItemLayoutItemBringToForward.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemBringToForward_Click);
            // 
            // toolStripMenuItemLayoutItemBringToBack
            // 
            this.toolStripMenuItemLayoutItemBringToBack.Name = "toolStripMenuItemLayoutItemBringToBack";
            resources.ApplyResources(this.toolStripMenuItemLayoutItemBringToBack, "toolStripMenuItemLayoutItemBringToBack");
            this.toolStripMenuItemLayoutItemBringToBack.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemBringToBack_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemLayoutItemChangeObjectType
            // 
            this.toolStripMenuItemLayoutItemChangeObjectType.Name = "toolStripMenuItemLayoutItemChangeObjectType";
            resources.ApplyResources(this.toolStripMenuItemLayoutItemChangeObjectType, "toolStripMenuItemLayoutItemChangeObjectType");
            this.toolStripMenuItemLayoutItemChangeObjectType.Click += new System.EventHandler(this.toolStripMenuItemLayoutItemChangeObjectType_Click);
            // 
            // contextMenuStripInternal
            // 
            this.contextMenuStripInternal.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemInternalOpen,
            this.toolStripSeparatorInternal1,
            this.toolStripMenuItemInternalAddNewFolder,
            this.toolStripMenuItemInternalAddFile,
            this.toolStripMenuItemInternalCopyPath,
            this.toolStripSeparatorInternal2,
            this.toolStripMenuItemInternalCut,
            this.toolStripMenuItemInternalCopy,
            this.toolStripMenuItemInternalPaste,
            this.toolStripMenuItemInternalDelete});
            this.contextMenuStripInternal.Name = "contextMenuStripInternal";
            resources.ApplyResources(this.contextMenuStripInternal, "contextMenuStripInternal");
            this.contextMenuStripInternal.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripInternal_Opening);
            // 
            // toolStripMenuItemInternalOpen
            // 
            resources.ApplyResources(this.toolStripMenuItemInternalOpen, "toolStripMenuItemInternalOpen");
            this.toolStripMenuItemInternalOpen.Name = "toolStripMenuItemInternalOpen";
            this.toolStripMenuItemInternalOpen.Click += new System.EventHandler(this.Open_Click);
            // 
            // toolStripSeparatorInternal1
            // 
            this.toolStripSeparatorInternal1.Name = "toolStripSeparatorInternal1";
            resources.ApplyResources(this.toolStripSeparatorInternal1, "toolStripSeparatorInternal1");
            // 
            // toolStripMenuItemInternalAddNewFolder
            // 
            this.toolStripMenuItemInternalAddNewFolder.Image = global::SylaRio.Properties.Resources.MenuAddNewFolder;
            resources.ApplyResources(this.toolStripMenuItemInternalAddNewFolder, "toolStripMenuItemInternalAddNewFolder");
            this.toolStripMenuItemInternalAddNewFolder.Name = "toolStripMenuItemInternalAddNewFolder";
            this.toolStripMenuItemInternalAddNewFolder.Click += new System.EventHandler(this.AddNew_Click);
            // 
            // toolStripMenuItemInternalAddFile
            // 
            this.toolStripMenuItemInternalAddFile.Image = global::SylaRio.Properties.Resources.MenuAddFile;
            resources.ApplyResources(this.toolStripMenuItemInternalAddFile, "toolStripMenuItemInternalAddFile");
            this.toolStripMenuItemInternalAddFile.Name = "toolStripMenuItemInternalAddFile";
            this.toolStripMenuItemInternalAddFile.Click += new System.EventHandler(this.Add_Click);
            // 
            // toolStripMenuItemInternalCopyPath
            // 
            this.toolStripMenuItemInternalCopyPath.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemInternalCopyPath, "toolStripMenuItemInternalCopyPath");
            this.toolStripMenuItemInternalCopyPath.Name = "toolStripMenuItemInternalCopyPath";
            this.toolStripMenuItemInternalCopyPath.Click += new System.EventHandler(this.CopyPath_Click);
            // 
            // toolStripSeparatorInternal2
            // 
            this.toolStripSeparatorInternal2.Name = "toolStripSeparatorInternal2";
            resources.ApplyResources(this.toolStripSeparatorInternal2, "toolStripSeparatorInternal2");
            // 
            // toolStripMenuItemInternalCut
            // 
            this.toolStripMenuItemInternalCut.Image = global::SylaRio.Properties.Resources.MenuCut;
            resources.ApplyResources(this.toolStripMenuItemInternalCut, "toolStripMenuItemInternalCut");
            this.toolStripMenuItemInternalCut.Name = "toolStripMenuItemInternalCut";
            this.toolStripMenuItemInternalCut.Click += new System.EventHandler(this.Cut_Click);
            // 
            // toolStripMenuItemInternalCopy
            // 
            this.toolStripMenuItemInternalCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
            resources.ApplyResources(this.toolStripMenuItemInternalCopy, "toolStripMenuItemInternalCopy");
            this.toolStripMenuItemInternalCopy.Name = "toolStripMenuItemInternalCopy";
            this.toolStripMenuItemInternalCopy.Click += new System.EventHandler(this.Copy_Click);
            // 
            // toolStripMenuItemInternalPaste
            // 
            this.toolStripMenuItemInternalPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemInternalPaste, "toolStripMenuItemInternalPaste");
            this.toolStripMenuItemInternalPaste.Name = "toolStripMenuItemInternalPaste";
            this.toolStripMenuItemInternalPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // toolStripMenuItemInternalDelete
            // 
            this.toolStripMenuItemInternalDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemInternalDelete, "toolStripMenuItemInternalDelete");
            this.toolStripMenuItemInternalDelete.Name = "toolStripMenuItemInternalDelete";
            this.toolStripMenuItemInternalDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // contextMenuStripInternalFolder
            // 
            this.contextMenuStripInternalFolder.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemInternalFolderAddNewFolder,
            this.toolStripMenuItemInternalFolderAddFile,
            this.toolStripMenuItemInternalFolderPaste,
            this.toolStripMenuItemInternalFolderDelete});
            this.contextMenuStripInternalFolder.Name = "contextMenuStripInternalFolder";
            resources.ApplyResources(this.contextMenuStripInternalFolder, "contextMenuStripInternalFolder");
            this.contextMenuStripInternalFolder.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripInternalFolder_Opening);
            // 
            // toolStripMenuItemInternalFolderAddNewFolder
            // 
            this.toolStripMenuItemInternalFolderAddNewFolder.Image = global::SylaRio.Properties.Resources.MenuAddNewFolder;
            resources.ApplyResources(this.toolStripMenuItemInternalFolderAddNewFolder, "toolStripMenuItemInternalFolderAddNewFolder");
            this.toolStripMenuItemInternalFolderAddNewFolder.Name = "toolStripMenuItemInternalFolderAddNewFolder";
            this.toolStripMenuItemInternalFolderAddNewFolder.Click += new System.EventHandler(this.AddNew_Click);
            // 
            // toolStripMenuItemInternalFolderAddFile
            // 
            this.toolStripMenuItemInternalFolderAddFile.Image = global::SylaRio.Properties.Resources.MenuAddFile;
            resources.ApplyResources(this.toolStripMenuItemInternalFolderAddFile, "toolStripMenuItemInternalFolderAddFile");
            this.toolStripMenuItemInternalFolderAddFile.Name = "toolStripMenuItemInternalFolderAddFile";
            this.toolStripMenuItemInternalFolderAddFile.Click += new System.EventHandler(this.Add_Click);
            // 
            // toolStripMenuItemInternalFolderPaste
            // 
            this.toolStripMenuItemInternalFolderPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
            resources.ApplyResources(this.toolStripMenuItemInternalFolderPaste, "toolStripMenuItemInternalFolderPaste");
            this.toolStripMenuItemInternalFolderPaste.Name = "toolStripMenuItemInternalFolderPaste";
            this.toolStripMenuItemInternalFolderPaste.Click += new System.EventHandler(this.Paste_Click);
            // 
            // toolStripMenuItemInternalFolderDelete
            // 
            this.toolStripMenuItemInternalFolderDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
            resources.ApplyResources(this.toolStripMenuItemInternalFolderDelete, "toolStripMenuItemInternalFolderDelete");
            this.toolStripMenuItemInternalFolderDelete.Name = "toolStripMenuItemInternalFolderDelete";
            this.toolStripMenuItemInternalFolderDelete.Click += new System.EventHandler(this.Delete_Click);
            // 
            // toolStripInternal
            // 
            this.toolStripInternal.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            resources.ApplyResources(this.toolStripInternal, "toolStripInternal");
            this.toolStripInternal.Name = "toolStripInternal";
            // 
            // categoryListView
            // 
            this.categoryListView.ContextMenuStripCategory = this.contextMenuStripCategory;
            this.categoryListView.ContextMenuStripNoSelection = this.contextMenuStripCategoryFolder;
            this.categoryListView.FullRowSelect = true;
            this.categoryListView.HideSelection = false;
            resources.ApplyResources(this.categoryListView, "categoryListView");
            this.categoryListView.Name = "categoryListView";
            this.categoryListView.UseCompatibleStateImageBehavior = false;
            this.categoryListView.View = System.Windows.Forms.View.Details;
            this.categoryListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.categoryListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // projectTreeView
            // 
            this.projectTreeView.ContextMenuStripExChar = this.contextMenuStripExChar;
            this.projectTreeView.ContextMenuStripExCharFolder = this.contextMenuStripExCharFolder;
            this.projectTreeView.ContextMenuStripFirmware = this.contextMenuStripFirmware;
            this.projectTreeView.ContextMenuStripGraphic = this.contextMenuStripGraphic;
            this.projectTreeView.ContextMenuStripGraphicFolder = this.contextMenuStripGraphicFolder;
            this.projectTreeView.ContextMenuStripInternal = this.contextMenuStripInternal;
            this.projectTreeView.ContextMenuStripInternalFolder = this.contextMenuStripInternalFolder;
            this.projectTreeView.ContextMenuStripLayout = this.contextMenuStripLayout;
            this.projectTreeView.ContextMenuStripLayoutFolder = this.contextMenuStripGroupFolder;
            this.projectTreeView.ContextMenuStripLayoutGroup = this.contextMenuStripLayoutGroup;
            this.projectTreeView.ContextMenuStripLayoutItem = this.contextMenuStripLayoutItem;
            this.projectTreeView.ContextMenuStripLayoutItemGroup = this.contextMenuStripLayoutItem;
            this.projectTreeView.ContextMenuStripPreset = this.contextMenuStripPreset;
            this.projectTreeView.ContextMenuStripPresetLayout = this.contextMenuStripPresetLayout;
            this.projectTreeView.ContextMenuStripPresetLayoutFolder = this.contextMenuStripPresetLayoutFolder;
            this.projectTreeView.ContextMenuStripPresetTable = this.contextMenuStripPresetTable;
            this.projectTreeView.ContextMenuStripProjectFolder = this.contextMenuStripProject;
            this.projectTreeView.ContextMenuStripTable = this.contextMenuStripTable;
            this.projectTreeView.ContextMenuStripTableFolder = this.contextMenuStripTableFolder;
            this.projectTreeView.ContextMenuStripTemplate = this.contextMenuStripTemplate;
            this.projectTreeView.ContextMenuStripTemplateFolder = this.contextMenuStripTemplateFolder;
            this.projectTreeView.ContextMenuStripTemplateGroup = this.contextMenuStripTemplateGroup;
            this.projectTreeView.HideSelection = false;
            resources.ApplyResources(this.projectTreeView, "projectTreeView");
            this.projectTreeView.Name = "projectTreeView";
            this.projectTreeView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.projectTreeView.BeforeSelect += new System.Windows.Forms.TreeViewCancelEventHandler(this.projectTreeView_BeforeSelect);
            this.projectTreeView.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.projectTreeView_NodeMouseClick);
            this.projectTreeView.NodeMouseDoubleClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.projectTreeView_NodeMouseDoubleClick);
            this.projectTreeView.Leave += new System.EventHandler(this.projectTreeView_Leave);
            // 
            // presetLayoutListView
            // 
            this.presetLayoutListView.ContextMenuStripNoSelection = this.contextMenuStripPresetLayoutFolder;
            this.presetLayoutListView.ContextMenuStripPresetLayout = this.contextMenuStripPresetLayout;
            this.presetLayoutListView.FullRowSelect = true;
            this.presetLayoutListView.HideSelection = false;
            resources.ApplyResources(this.presetLayoutListView, "presetLayoutListView");
            this.presetLayoutListView.Name = "presetLayoutListView";
            this.presetLayoutListView.UseCompatibleStateImageBehavior = false;
            this.presetLayoutListView.View = System.Windows.Forms.View.Details;
            this.presetLayoutListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.presetLayoutListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // templateListView
            // 
            this.templateListView.ContextMenuStripNoSelection = this.contextMenuStripTemplateFolder;
            this.templateListView.ContextMenuStripTemplate = this.contextMenuStripTemplate;
            this.templateListView.FullRowSelect = true;
            this.templateListView.HideSelection = false;
            resources.ApplyResources(this.templateListView, "templateListView");
            this.templateListView.Name = "templateListView";
            this.templateListView.UseCompatibleStateImageBehavior = false;
            this.templateListView.View = System.Windows.Forms.View.Details;
            this.templateListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.templateListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // presetDataListView
            // 
            this.presetDataListView.ContextMenuStripNoSelection = this.contextMenuStripPresetFolder;
            this.presetDataListView.ContextMenuStripPreset = this.contextMenuStripPreset;
            this.presetDataListView.FullRowSelect = true;
            this.presetDataListView.HideSelection = false;
            resources.ApplyResources(this.presetDataListView, "presetDataListView");
            this.presetDataListView.Name = "presetDataListView";
            this.presetDataListView.UseCompatibleStateImageBehavior = false;
            this.presetDataListView.View = System.Windows.Forms.View.Details;
            this.presetDataListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.presetDataListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // layoutListView
            // 
            this.layoutListView.CategoryFilter = null;
            this.layoutListView.ContextMenuStripLayout = this.contextMenuStripLayout;
            this.layoutListView.ContextMenuStripNoSelection = this.contextMenuStripLayoutFolder;
            this.layoutListView.FullRowSelect = true;
            this.layoutListView.HideSelection = false;
            resources.ApplyResources(this.layoutListView, "layoutListView");
            this.layoutListView.Name = "layoutListView";
            this.layoutListView.UseCompatibleStateImageBehavior = false;
            this.layoutListView.View = System.Windows.Forms.View.Details;
            this.layoutListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.layoutListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // tableListView
            // 
            this.tableListView.ContextMenuStripNoSelection = this.contextMenuStripTableFolder;
            this.tableListView.ContextMenuStripTable = this.contextMenuStripTable;
            this.tableListView.FullRowSelect = true;
            this.tableListView.HideSelection = false;
            resources.ApplyResources(this.tableListView, "tableListView");
            this.tableListView.Name = "tableListView";
            this.tableListView.UseCompatibleStateImageBehavior = false;
            this.tableListView.View = System.Windows.Forms.View.Details;
            this.tableListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.tableListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // graphicListView
            // 
            this.graphicListView.ContextMenuStripGraphic = this.contextMenuStripGraphic;
            this.graphicListView.ContextMenuStripNoSelection = this.contextMenuStripGraphicFolder;
            this.graphicListView.FullRowSelect = true;
            this.graphicListView.HideSelection = false;
            resources.ApplyResources(this.graphicListView, "graphicListView");
            this.graphicListView.Name = "graphicListView";
            this.graphicListView.UseCompatibleStateImageBehavior = false;
            this.graphicListView.View = System.Windows.Forms.View.Details;
            this.graphicListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.graphicListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // exCharListView
            // 
            this.exCharListView.ContextMenuStripExChar = this.contextMenuStripExChar;
            this.exCharListView.ContextMenuStripNoSelection = this.contextMenuStripExCharFolder;
            this.exCharListView.FullRowSelect = true;
            this.exCharListView.HideSelection = false;
            resources.ApplyResources(this.exCharListView, "exCharListView");
            this.exCharListView.Name = "exCharListView";
            this.exCharListView.UseCompatibleStateImageBehavior = false;
            this.exCharListView.View = System.Windows.Forms.View.Details;
            this.exCharListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.exCharListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // internalListView
            // 
            this.internalListView.ContextMenuStripInternal = this.contextMenuStripInternal;
            this.internalListView.ContextMenuStripNoSelection = this.contextMenuStripInternalFolder;
            this.internalListView.FullRowSelect = true;
            this.internalListView.HideSelection = false;
            resources.ApplyResources(this.internalListView, "internalListView");
            this.internalListView.Name = "internalListView";
            this.internalListView.UseCompatibleStateImageBehavior = false;
            this.internalListView.View = System.Windows.Forms.View.Details;
            this.internalListView.SelectionChanged += new System.EventHandler(this.ProjectView_SelectionChanged);
            this.internalListView.DoubleClick += new System.EventHandler(this.ListView_DoubleClick);
            // 
            // ProjectWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.categoryListView);
            this.Controls.Add(this.projectTreeView);
            this.Controls.Add(this.presetLayoutListView);
            this.Controls.Add(this.templateListView);
            this.Controls.Add(this.presetDataListView);
            this.Controls.Add(this.layoutListView);
            this.Controls.Add(this.tableListView);
            this.Controls.Add(this.graphicListView);
            this.Controls.Add(this.exCharListView);
            this.Controls.Add(this.internalListView);
            this.Controls.Add(this.toolStripInternal);
            this.Controls.Add(this.toolStripCategory);
            this.Controls.Add(this.toolStripView);
            this.Controls.Add(this.toolStripLayoutCount);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockTop) 
            | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom)));
            this.DoubleBuffered = true;
            this.HideOnClose = true;
            this.Name = "ProjectWindow";
            this.VisibleChanged += new System.EventHandler(this.ProjectWindow_VisibleChanged);
            this.Enter += new System.EventHandler(this.ProjectWindow_Enter);
            this.contextMenuStripExChar.ResumeLayout(false);
            this.contextMenuStripExCharFolder.ResumeLayout(false);
            this.contextMenuStripGraphic.ResumeLayout(false);
            this.contextMenuStripGraphicFolder.ResumeLayout(false);
            this.contextMenuStripLayout.ResumeLayout(false);
            this.contextMenuStripGroupFolder.ResumeLayout(false);
            this.contextMenuStripLayoutGroup.ResumeLayout(false);
            this.contextMenuStripPreset.ResumeLayout(false);
            this.contextMenuStripProject.ResumeLayout(false);
            this.contextMenuStripTable.ResumeLayout(false);
            this.contextMenuStripTableFolder.ResumeLayout(false);
            this.contextMenuStripTemplate.ResumeLayout(false);
            this.contextMenuStripTemplateFolder.ResumeLayout(false);
            this.contextMenuStripTemplateGroup.ResumeLayout(false);
            this.toolStripLayoutCount.ResumeLayout(false);
            this.toolStripLayoutCount.PerformLayout();
            this.toolStripView.ResumeLayout(false);
            this.toolStripView.PerformLayout();
            this.contextMenuStripLayoutFolder.ResumeLayout(false);
            this.contextMenuStripPresetFolder.ResumeLayout(false);
            this.contextMenuStripPresetTable.ResumeLayout(false);
            this.contextMenuStripPresetLayoutFolder.ResumeLayout(false);
            this.contextMenuStripPresetLayout.ResumeLayout(false);
            this.contextMenuStripFirmware.ResumeLayout(false);
            this.toolStripCategory.ResumeLayout(false);
            this.toolStripCategory.PerformLayout();
            this.contextMenuStripCategory.ResumeLayout(false);
            this.contextMenuStripCategoryFolder.ResumeLayout(false);
            this.contextMenuStripLayoutItem.ResumeLayout(false);
            this.contextMenuStripInternal.ResumeLayout(false);
            this.contextMenuStripInternalFolder.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

		}
		#endregion
	}
}
