/*
 * Builds the layout design form's toolbars, scroll bars, rulers, context menu and input controls,
 * applies localized resources, and hooks their events to this form's handlers.
 */
using System;
using System.ComponentModel;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Drawing.Printing;
using System.Windows.Forms;
using DalleTro;
using WeifenLuo.WinFormsUI.Docking;

namespace SylaRio
{
    public partial class LayoutDesignWindow : Form, IMessageFilter
    {
        /// <summary>
        /// Layout stays suspended while controls are set up, then resumes at the end so sizes are
        /// computed once.
        /// </summary>
        private void InitializeComponent()
        {
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LayoutDesignWindow));
			this.statusStripLayoutDesign = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabelPrinterName = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelLayout = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabelMousePos = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripLayoutDesign = new System.Windows.Forms.ToolStrip();
			this.toolStripButtonHeadLabel = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLayoutDesign = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLayoutDesignSetCount2 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLayoutDesignSetCount3 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonLayoutDesignSetCount4 = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonTailLabel = new System.Windows.Forms.ToolStripButton();
			this.toolStripButtonInputDesign = new System.Windows.Forms.ToolStripButton();
			this.toolStripLabelFieldCount = new System.Windows.Forms.ToolStripLabel();
			this.hScrollBarLayout = new System.Windows.Forms.HScrollBar();
			this.vScrollBarLayout = new System.Windows.Forms.VScrollBar();
			this.pictureBoxSheetRotation = new System.Windows.Forms.PictureBox();
			this.pictureBoxScrollBarSpacer = new System.Windows.Forms.PictureBox();
			this.contextMenuStripLayoutItem = new System.Windows.Forms.ContextMenuStrip(this.components);
			this.toolStripMenuItemCut = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemCombineCell = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemSplitCell = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemEqualizeRowHeight = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemEqualizeColumnWidth = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemGrouping = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemGroup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemUngroup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparatorGroup1 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemRegroup = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemBringToMostForward = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemBringToMostBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemBringToForward = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripMenuItemBringToBack = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemChangeObjectType = new System.Windows.Forms.ToolStripMenuItem();
			this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
			this.toolStripMenuItemLayoutSetting = new System.Windows.Forms.ToolStripMenuItem();
			this.textBoxInput = new System.Windows.Forms.TextBox();
			this.toolTip = new System.Windows.Forms.ToolTip(this.components);
			this.rulerV = new RulerV();
			this.rulerH = new RulerH();
			this.inputDesignControl = new SylaRio.LayoutInputDesignControl();
			this.smartInputDesignControl = new SylaRio.LayoutSmartInputDesignControl();
			this.imageListSheetRotation = new System.Windows.Forms.ImageList(this.components);
			this.statusStripLayoutDesign.SuspendLayout();
			this.toolStripLayoutDesign.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSheetRotation)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxScrollBarSpacer)).BeginInit();
			this.contextMenuStripLayoutItem.SuspendLayout();
			this.SuspendLayout();
			// 
			// statusStripLayoutDesign
			// 
			this.statusStripLayoutDesign.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabelPrinterName,
            this.toolStripStatusLabelLayout,
            this.toolStripStatusLabelMousePos});
			resources.ApplyResources(this.statusStripLayoutDesign, "statusStripLayoutDesign");
			this.statusStripLayoutDesign.Name = "statusStripLayoutDesign";
			this.statusStripLayoutDesign.Click += new System.EventHandler(this.statusStripLayoutDesign_Click);
			this.statusStripLayoutDesign.MouseEnter += new System.EventHandler(this.statusStripLayoutDesign_MouseEnter);
			// 
			// toolStripStatusLabelPrinterName
			// 
			this.toolStripStatusLabelPrinterName.Name = "toolStripStatusLabelPrinterName";
			resources.ApplyResources(this.toolStripStatusLabelPrinterName, "toolStripStatusLabelPrinterName");
			// 
			// toolStripStatusLabelLayout
			// 
			this.toolStripStatusLabelLayout.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripStatusLabelLayout.Name = "toolStripStatusLabelLayout";
			resources.ApplyResources(this.toolStripStatusLabelLayout, "toolStripStatusLabelLayout");
			// 
			// toolStripStatusLabelMousePos
			// 
			this.toolStripStatusLabelMousePos.BackColor = System.Drawing.SystemColors.Control;
			this.toolStripStatusLabelMousePos.Name = "toolStripStatusLabelMousePos";
			resources.ApplyResources(this.toolStripStatusLabelMousePos, "toolStripStatusLabelMousePos");
			this.toolStripStatusLabelMousePos.Spring = true;
			// 
			// toolStripLayoutDesign
			// 
			resources.ApplyResources(this.toolStripLayoutDesign, "toolStripLayoutDesign");
			this.toolStripLayoutDesign.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
			this.toolStripLayoutDesign.ImageScalingSize = new System.Drawing.Size(22, 22);
			this.toolStripLayoutDesign.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonHeadLabel,
            this.toolStripButtonLayoutDesign,
            this.toolStripButtonLayoutDesignSetCount2,
            this.toolStripButtonLayoutDesignSetCount3,
            this.toolStripButtonLayoutDesignSetCount4,
            this.toolStripButtonTailLabel,
            this.toolStripButtonInputDesign,
            this.toolStripLabelFieldCount});
			this.toolStripLayoutDesign.Name = "toolStripLayoutDesign";
			this.toolStripLayoutDesign.LocationChanged += new System.EventHandler(this.toolStripLayoutDesign_LocationChanged);
			this.toolStripLayoutDesign.SizeChanged += new System.EventHandler(this.toolStripLayoutDesign_SizeChanged);
			this.toolStripLayoutDesign.Click += new System.EventHandler(this.toolStripLayoutDesign_Click);
			this.toolStripLayoutDesign.MouseEnter += new System.EventHandler(this.toolStripLayoutDesign_MouseEnter);
			// 
			// toolStripButtonHeadLabel
			// 
			this.toolStripButtonHeadLabel.Image = global::SylaRio.Properties.Resources.LayoutDesignHeadLabel;
			resources.ApplyResources(this.toolStripButtonHeadLabel, "toolStripButtonHeadLabel");
			this.toolStripButtonHeadLabel.Name = "toolStripButtonHeadLabel";
			this.toolStripButtonHeadLabel.Click += new System.EventHandler(this.toolStripButtonHeadLabel_Click);
			this.toolStripButtonHeadLabel.MouseEnter += new System.EventHandler(this.toolStripButtonLayoutDesign_MouseEnter);
			// 
			// toolStripButtonLayoutDesign
			// 
			this.toolStripButtonLayoutDesign.Checked = true;
			this.toolStripButtonLayoutDesign.CheckState = System.Windows.Forms.CheckState.Checked;
			this.toolStripButtonLayoutDesign.Image = global::SylaRio.Properties.Resources.LayoutDesign;
			resources.ApplyResources(this.toolStripButtonLayoutDesign, "toolStripButtonLayoutDesign");
			this.toolStripButtonLayoutDesign.Name = "toolStripButtonLayoutDesign";
			this.toolStripButtonLayoutDesign.Click += new System.EventHandler(this.toolStripButtonLayoutDesign_Click);
			this.toolStripButtonLayoutDesign.MouseEnter += new System.EventHandler(this.toolStripButtonLayoutDesign_MouseEnter);
			// 
			// toolStripButtonLayoutDesignSetCount2
			// 
			this.toolStripButtonLayoutDesignSetCount2.Image = global::SylaRio.Properties.Resources.LayoutDesign;
			resources.ApplyResources(this.toolStripButtonLayoutDesignSetCount2, "toolStripButtonLayoutDesignSetCount2");
			this.toolStripButtonLayoutDesignSetCount2.Name = "toolStripButtonLayoutDesignSetCount2";
			this.toolStripButtonLayoutDesignSetCount2.Click += new System.EventHandler(this.toolStripButtonLayoutDesign_Click);
			this.toolStripButtonLayoutDesignSetCount2.MouseEnter += new System.EventHandler(this.toolStripButtonLayoutDesign_MouseEnter);
			// 
			// toolStripButtonLayoutDesignSetCount3
			// 
			this.toolStripButtonLayoutDesignSetCount3.Image = global::SylaRio.Properties.Resources.LayoutDesign;
			resources.ApplyResources(this.toolStripButtonLayoutDesignSetCount3, "toolStripButtonLayoutDesignSetCount3");
			this.toolStripButtonLayoutDesignSetCount3.Name = "toolStripButtonLayoutDesignSetCount3";
			this.toolStripButtonLayoutDesignSetCount3.Click += new System.EventHandler(this.toolStripButtonLayoutDesign_Click);
			this.toolStripButtonLayoutDesignSetCount3.MouseEnter += new System.EventHandler(this.toolStripButtonLayoutDesign_MouseEnter);
			// 
			// toolStripButtonLayoutDesignSetCount4
			// 
			this.toolStripButtonLayoutDesignSetCount4.Image = global::SylaRio.Properties.Resources.LayoutDesign;
			resources.ApplyResources(this.toolStripButtonLayoutDesignSetCount4, "toolStripButtonLayoutDesignSetCount4");
			this.toolStripButtonLayoutDesignSetCount4.Name = "toolStripButtonLayoutDesignSetCount4";
			this.toolStripButtonLayoutDesignSetCount4.Click += new System.EventHandler(this.toolStripButtonLayoutDesign_Click);
			this.toolStripButtonLayoutDesignSetCount4.MouseEnter += new System.EventHandler(this.toolStripButtonLayoutDesign_MouseEnter);
			// 
			// toolStripButtonTailLabel
			// 
			this.toolStripButtonTailLabel.Image = global::SylaRio.Properties.Resources.LayoutDesignTailLabel;
			resources.ApplyResources(this.toolStripButtonTailLabel, "toolStripButtonTailLabel");
			this.toolStripButtonTailLabel.Name = "toolStripButtonTailLabel";
			this.toolStripButtonTailLabel.Click += new System.EventHandler(this.toolStripButtonTailLabel_Click);
			this.toolStripButtonTailLabel.MouseEnter += new System.EventHandler(this.toolStripButtonLayoutDesign_MouseEnter);
			// 
			// toolStripButtonInputDesign
			// 
			this.toolStripButtonInputDesign.Image = global::SylaRio.Properties.Resources.InputDesign;
			resources.ApplyResources(this.toolStripButtonInputDesign, "toolStripButtonInputDesign");
			this.toolStripButtonInputDesign.Name = "toolStripButtonInputDesign";
			this.toolStripButtonInputDesign.Click += new System.EventHandler(this.toolStripButtonInputDesign_Click);
			this.toolStripButtonInputDesign.MouseEnter += new System.EventHandler(this.toolStripButtonInputDesign_MouseEnter);
			// 
			// toolStripLabelFieldCount
			// 
			this.toolStripLabelFieldCount.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
			this.toolStripLabelFieldCount.Name = "toolStripLabelFieldCount";
			resources.ApplyResources(this.toolStripLabelFieldCount, "toolStripLabelFieldCount");
			// 
			// hScrollBarLayout
			// 
			resources.ApplyResources(this.hScrollBarLayout, "hScrollBarLayout");
			this.hScrollBarLayout.LargeChange = 100;
			this.hScrollBarLayout.Name = "hScrollBarLayout";
			this.hScrollBarLayout.SmallChange = 10;
			this.hScrollBarLayout.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarLayout_Scroll);
			this.hScrollBarLayout.MouseEnter += new System.EventHandler(this.hScrollBarLayout_MouseEnter);
			// 
			// vScrollBarLayout
			// 
			resources.ApplyResources(this.vScrollBarLayout, "vScrollBarLayout");
			this.vScrollBarLayout.LargeChange = 100;
			this.vScrollBarLayout.Name = "vScrollBarLayout";
			this.vScrollBarLayout.SmallChange = 10;
			this.vScrollBarLayout.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarLayout_Scroll);
			this.vScrollBarLayout.MouseEnter += new System.EventHandler(this.vScrollBarLayout_MouseEnter);
			// 
			// pictureBoxSheetRotation
			// 
			this.pictureBoxSheetRotation.BackColor = System.Drawing.SystemColors.Window;
			this.pictureBoxSheetRotation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.pictureBoxSheetRotation, "pictureBoxSheetRotation");
			this.pictureBoxSheetRotation.Name = "pictureBoxSheetRotation";
			this.pictureBoxSheetRotation.TabStop = false;
			this.pictureBoxSheetRotation.Click += new System.EventHandler(this.pictureBoxSheetRotation_Click);
			this.pictureBoxSheetRotation.MouseDown += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSheetRotation_MouseDown);
			this.pictureBoxSheetRotation.MouseEnter += new System.EventHandler(this.pictureBoxSheetRotation_MouseEnter);
			this.pictureBoxSheetRotation.MouseLeave += new System.EventHandler(this.pictureBoxSheetRotation_MouseLeave);
			this.pictureBoxSheetRotation.MouseMove += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSheetRotation_MouseMove);
			this.pictureBoxSheetRotation.MouseUp += new System.Windows.Forms.MouseEventHandler(this.pictureBoxSheetRotation_MouseUp);
			// 
			// pictureBoxScrollBarSpacer
			// 
			resources.ApplyResources(this.pictureBoxScrollBarSpacer, "pictureBoxScrollBarSpacer");
			this.pictureBoxScrollBarSpacer.Name = "pictureBoxScrollBarSpacer";
			this.pictureBoxScrollBarSpacer.TabStop = false;
			this.pictureBoxScrollBarSpacer.Click += new System.EventHandler(this.pictureBoxScrollBarSpacer_Click);
			// 
			// contextMenuStripLayoutItem
			// 
			this.contextMenuStripLayoutItem.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCut,
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste,
            this.toolStripMenuItemDelete,
            this.toolStripSeparator1,
            this.toolStripMenuItemCombineCell,
            this.toolStripMenuItemSplitCell,
            this.toolStripMenuItemEqualizeRowHeight,
            this.toolStripMenuItemEqualizeColumnWidth,
            this.toolStripSeparator2,
            this.toolStripMenuItemGrouping,
            this.toolStripMenuItemBringToMostForward,
            this.toolStripMenuItemBringToMostBack,
            this.toolStripMenuItemBringToForward,
            this.toolStripMenuItemBringToBack,
            this.toolStripSeparator3,
            this.toolStripMenuItemChangeObjectType,
            this.toolStripSeparator4,
            this.toolStripMenuItemLayoutSetting});
			this.contextMenuStripLayoutItem.Name = "contextMenuStripLayoutItem";
			resources.ApplyResources(this.contextMenuStripLayoutItem, "contextMenuStripLayoutItem");
			this.contextMenuStripLayoutItem.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripLayoutItem_Opening);
			// 
			// toolStripMenuItemCut
			// 
			this.toolStripMenuItemCut.Image = global::SylaRio.Properties.Resources.MenuCut;
			resources.ApplyResources(this.toolStripMenuItemCut, "toolStripMenuItemCut");
			this.toolStripMenuItemCut.Name = "toolStripMenuItemCut";
			this.toolStripMenuItemCut.Click += new System.EventHandler(this.toolStripMenuItemCut_Click);
			// 
			// toolStripMenuItemCopy
			// 
			this.toolStripMenuItemCopy.Image = global::SylaRio.Properties.Resources.MenuCopy;
			resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
			this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
			this.toolStripMenuItemCopy.Click += new System.EventHandler(this.toolStripMenuItemCopy_Click);
			// 
			// toolStripMenuItemPaste
			// 
			this.toolStripMenuItemPaste.Image = global::SylaRio.Properties.Resources.MenuPaste;
			resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
			this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
			this.toolStripMenuItemPaste.Click += new System.EventHandler(this.toolStripMenuItemPaste_Click);
			// 
			// toolStripMenuItemDelete
			// 
			this.toolStripMenuItemDelete.Image = global::SylaRio.Properties.Resources.MenuDelete;
			resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
			this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
			this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
			// 
			// toolStripSeparator1
			// 
			this.toolStripSeparator1.Name = "toolStripSeparator1";
			resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
			// 
			// toolStripMenuItemCombineCell
			// 
			this.toolStripMenuItemCombineCell.Name = "toolStripMenuItemCombineCell";
			resources.ApplyResources(this.toolStripMenuItemCombineCell, "toolStripMenuItemCombineCell");
			this.toolStripMenuItemCombineCell.Click += new System.EventHandler(this.toolStripMenuItemCombineCell_Click);
			// 
			// toolStripMenuItemSplitCell
			// 
			this.toolStripMenuItemSplitCell.Name = "toolStripMenuItemSplitCell";
			resources.ApplyResources(this.toolStripMenuItemSplitCell, "toolStripMenuItemSplitCell");
			this.toolStripMenuItemSplitCell.Click += new System.EventHandler(this.toolStripMenuItemSplitCell_Click);
			// 
			// toolStripMenuItemEqualizeRowHeight
			// 
			this.toolStripMenuItemEqualizeRowHeight.Name = "toolStripMenuItemEqualizeRowHeight";
			resources.ApplyResources(this.toolStripMenuItemEqualizeRowHeight, "toolStripMenuItemEqualizeRowHeight");
			this.toolStripMenuItemEqualizeRowHeight.Click += new System.EventHandler(this.toolStripMenuItemEqualizeRowHeight_Click);
			// 
			// toolStripMenuItemEqualizeColumnWidth
			// 
			this.toolStripMenuItemEqualizeColumnWidth.Name = "toolStripMenuItemEqualizeColumnWidth";
			resources.ApplyResources(this.toolStripMenuItemEqualizeColumnWidth, "toolStripMenuItemEqualizeColumnWidth");
			this.toolStripMenuItemEqualizeColumnWidth.Click += new System.EventHandler(this.toolStripMenuItemEqualizeColumnWidth_Click);
			// 
			// toolStripSeparator2
			// 
			this.toolStripSeparator2.Name = "toolStripSeparator2";
			resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
			// 
			// toolStripMenuItemGrouping
			// 
			this.toolStripMenuItemGrouping.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemGroup,
            this.toolStripMenuItemUngroup,
            this.toolStripSeparatorGroup1,
            this.toolStripMenuItemRegroup});
			this.toolStripMenuItemGrouping.Name = "toolStripMenuItemGrouping";
			resources.ApplyResources(this.toolStripMenuItemGrouping, "toolStripMenuItemGrouping");
			// 
			// toolStripMenuItemGroup
			// 
			this.toolStripMenuItemGroup.Name = "toolStripMenuItemGroup";
			resources.ApplyResources(this.toolStripMenuItemGroup, "toolStripMenuItemGroup");
			this.toolStripMenuItemGroup.Click += new System.EventHandler(this.toolStripMenuItemGroup_Click);
			// 
			// toolStripMenuItemUngroup
			// 
			this.toolStripMenuItemUngroup.Name = "toolStripMenuItemUngroup";
			resources.ApplyResources(this.toolStripMenuItemUngroup, "toolStripMenuItemUngroup");
			this.toolStripMenuItemUngroup.Click += new System.EventHandler(this.toolStripMenuItemUngroup_Click);
			// 
			// toolStripSeparatorGroup1
			// 
			this.toolStripSeparatorGroup1.Name = "toolStripSeparatorGroup1";
			resources.ApplyResources(this.toolStripSeparatorGroup1, "toolStripSeparatorGroup1");
			// 
			// toolStripMenuItemRegroup
			// 
			this.toolStripMenuItemRegroup.Name = "toolStripMenuItemRegroup";
			resources.ApplyResources(this.toolStripMenuItemRegroup, "toolStripMenuItemRegroup");
			this.toolStripMenuItemRegroup.Click += new System.EventHandler(this.toolStripMenuItemRegroup_Click);
			// 
			// toolStripMenuItemBringToMostForward
			// 
			this.toolStripMenuItemBringToMostForward.Name = "toolStripMenuItemBringToMostForward";
			resources.ApplyResources(this.toolStripMenuItemBringToMostForward, "toolStripMenuItemBringToMostForward");
			this.toolStripMenuItemBringToMostForward.Click += new System.EventHandler(this.toolStripMenuItemBringToMostForward_Click);
			// 
			// toolStripMenuItemBringToMostBack
			// 
			this.toolStripMenuItemBringToMostBack.Name = "toolStripMenuItemBringToMostBack";
			resources.ApplyResources(this.toolStripMenuItemBringToMostBack, "toolStripMenuItemBringToMostBack");
			this.toolStripMenuItemBringToMostBack.Click += new System.EventHandler(this.toolStripMenuItemBringToMostBack_Click);
			// 
			// toolStripMenuItemBringToForward
			// 
			this.toolStripMenuItemBringToForward.Name = "toolStripMenuItemBringToForward";
			resources.ApplyResources(this.toolStripMenuItemBringToForward, "toolStripMenuItemBringToForward");
			this.toolStripMenuItemBringToForward.Click += new System.EventHandler(this.toolStripMenuItemBringToForward_Click);
			// 
			// toolStripMenuItemBringToBack
			// 
			this.toolStripMenuItemBringToBack.Name = "toolStripMenuItemBringToBack";
			resources.ApplyResources(this.toolStripMenuItemBringToBack, "toolStripMenuItemBringToBack");
			this.toolStripMenuItemBringToBack.Click += new System.EventHandler(this.toolStripMenuItemBringToBack_Click);
			// 
			// toolStripSeparator3
			// 
			this.toolStripSeparator3.Name = "toolStripSeparator3";
			resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
			// 
			// toolStripMenuItemChangeObjectType
			// 
			this.toolStripMenuItemChangeObjectType.Name = "toolStripMenuItemChangeObjectType";
			resources.ApplyResources(this.toolStripMenuItemChangeObjectType, "toolStripMenuItemChangeObjectType");
			this.toolStripMenuItemChangeObjectType.Click += new System.EventHandler(this.toolStripMenuItemChangeObjectType_Click);
			// 
			// toolStripSeparator4
			// 
			this.toolStripSeparator4.Name = "toolStripSeparator4";
			resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
			// 
			// toolStripMenuItemLayoutSetting
			// 
			this.toolStripMenuItemLayoutSetting.Name = "toolStripMenuItemLayoutSetting";
			resources.ApplyResources(this.toolStripMenuItemLayoutSetting, "toolStripMenuItemLayoutSetting");
			this.toolStripMenuItemLayoutSetting.Click += new System.EventHandler(this.toolStripMenuItemLayoutSetting_Click);
			// 
			// textBoxInput
			// 
			this.textBoxInput.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			resources.ApplyResources(this.textBoxInput, "textBoxInput");
			this.textBoxInput.Name = "textBoxInput";
			this.textBoxInput.TextChanged += new System.EventHandler(this.textBoxInput_TextChanged);
			this.textBoxInput.VisibleChanged += new System.EventHandler(this.textBoxInput_VisibleChanged);
			this.textBoxInput.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.textBoxInput_KeyPress);
			this.textBoxInput.PreviewKeyDown += new System.Windows.Forms.PreviewKeyDownEventHandler(this.textBoxInput_PreviewKeyDown);
			this.textBoxInput.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxInput_Validating);
			// 
			// rulerV
			// 
			this.rulerV.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.rulerV.DeviceInfo = null;
			this.rulerV.LineEnabled = false;
			resources.ApplyResources(this.rulerV, "rulerV");
			this.rulerV.Name = "rulerV";
			this.rulerV.RangeEnabled = false;
			this.rulerV.Reverse = false;
			this.rulerV.RulerEnabled = false;
			this.rulerV.RulerMargin = 1;
			this.rulerV.ZeroPosition = 100F;
			this.rulerV.Zoom = 100F;
			this.rulerV.MouseEnter += new System.EventHandler(this.rulerV_MouseEnter);
			// 
			// rulerH
			// 
			this.rulerH.BackColor = System.Drawing.SystemColors.AppWorkspace;
			this.rulerH.DeviceInfo = null;
			this.rulerH.LineEnabled = false;
			resources.ApplyResources(this.rulerH, "rulerH");
			this.rulerH.Name = "rulerH";
			this.rulerH.RangeEnabled = false;
			this.rulerH.Reverse = false;
			this.rulerH.RulerEnabled = false;
			this.rulerH.RulerMargin = 1;
			this.rulerH.ZeroPosition = 100F;
			this.rulerH.Zoom = 100F;
			this.rulerH.MouseEnter += new System.EventHandler(this.rulerH_MouseEnter);
			// 
			// inputDesignControl
			// 
			resources.ApplyResources(this.inputDesignControl, "inputDesignControl");
			this.inputDesignControl.EditingLayout = null;
			this.inputDesignControl.Name = "inputDesignControl";
			// 
			// smartInputDesignControl
			// 
			resources.ApplyResources(this.smartInputDesignControl, "smartInputDesignControl");
			this.smartInputDesignControl.EditingLayout = null;
			this.smartInputDesignControl.Name = "smartInputDesignControl";
			// 
			// imageListSheetRotation
			// 
			this.imageListSheetRotation.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListSheetRotation.ImageStream")));
			this.imageListSheetRotation.TransparentColor = System.Drawing.Color.Transparent;
			this.imageListSheetRotation.Images.SetKeyName(0, "SheetRotation0.png");
			this.imageListSheetRotation.Images.SetKeyName(1, "SheetRotation90.png");
			this.imageListSheetRotation.Images.SetKeyName(2, "MenuSheetRotation180.png");
			this.imageListSheetRotation.Images.SetKeyName(3, "SheetRotation270.png");
			// 
			// LayoutDesignWindow
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxInput);
			this.Controls.Add(this.pictureBoxSheetRotation);
			this.Controls.Add(this.vScrollBarLayout);
			this.Controls.Add(this.pictureBoxScrollBarSpacer);
			this.Controls.Add(this.toolStripLayoutDesign);
			this.Controls.Add(this.statusStripLayoutDesign);
			this.Controls.Add(this.rulerV);
			this.Controls.Add(this.rulerH);
			this.Controls.Add(this.hScrollBarLayout);
			this.Controls.Add(this.inputDesignControl);
			this.Controls.Add(this.smartInputDesignControl);
			this.DoubleBuffered = true;
			this.KeyPreview = true;
			this.Name = "LayoutDesignWindow";
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.LayoutDesignWindow_FormClosing);
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.LayoutDesignWindow_FormClosed);
			this.Load += new System.EventHandler(this.LayoutDesignWindow_Load);
			this.Shown += new System.EventHandler(this.LayoutDesignWindow_Shown);
			this.ResizeBegin += new System.EventHandler(this.LayoutDesignWindow_ResizeBegin);
			this.ResizeEnd += new System.EventHandler(this.LayoutDesignWindow_ResizeEnd);
			this.Paint += new System.Windows.Forms.PaintEventHandler(this.LayoutDesignWindow_Paint);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.LayoutDesignWindow_KeyDown);
			this.KeyUp += new System.Windows.Forms.KeyEventHandler(this.LayoutDesignWindow_KeyUp);
			this.MouseClick += new System.Windows.Forms.MouseEventHandler(this.LayoutDesignWindow_MouseClick);
			this.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.LayoutDesignWindow_MouseDoubleClick);
			this.MouseDown += new System.Windows.Forms.MouseEventHandler(this.LayoutDesignWindow_MouseDown);
			this.MouseLeave += new System.EventHandler(this.LayoutDesignWindow_MouseLeave);
			this.MouseMove += new System.Windows.Forms.MouseEventHandler(this.LayoutDesignWindow_MouseMove);
			this.MouseUp += new System.Windows.Forms.MouseEventHandler(this.LayoutDesignWindow_MouseUp);
			this.Resize += new System.EventHandler(this.LayoutDesignWindow_Resize);
			this.SystemColorsChanged += new System.EventHandler(this.LayoutDesignWindow_SystemColorsChanged);
			this.statusStripLayoutDesign.ResumeLayout(false);
			this.statusStripLayoutDesign.PerformLayout();
			this.toolStripLayoutDesign.ResumeLayout(false);
			this.toolStripLayoutDesign.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxSheetRotation)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.pictureBoxScrollBarSpacer)).EndInit();
			this.contextMenuStripLayoutItem.ResumeLayout(false);
			this.ResumeLayout(false);
			this.PerformLayout();
        }

        #region 共通関数

        public event FormClosingEventHandler PreFormClosing;
        public event EventHandler ThemeChanged;
        public event EventHandler AfterSelect;
        #endregion
	}
}
