using LorveVelEmu.Properties;

namespace LorveVelEmu
{
    partial class PreviewWindow
    {
        System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PreviewWindow));
            this.toolStripPreview = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonGoToTop = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGoToPrevious = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGoToNext = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonGoToEnd = new System.Windows.Forms.ToolStripButton();
            this.toolStripLabelDumpNo = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxCurrentPage = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripLabelPageCount = new System.Windows.Forms.ToolStripLabel();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripLabelLayout = new System.Windows.Forms.ToolStripLabel();
            this.toolStripComboBoxLayout = new System.Windows.Forms.ToolStripComboBox();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonZoomIn = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomNormal = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonZoomAdjust = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonShowHelp = new System.Windows.Forms.ToolStripButton();
            this.hScrollBarPreview = new System.Windows.Forms.HScrollBar();
            this.vScrollBarPreview = new System.Windows.Forms.VScrollBar();
            this.pictureBoxScrollBarSpacer = new System.Windows.Forms.PictureBox();
            this.pictureBoxSheetRotation = new System.Windows.Forms.PictureBox();
            this.toolStripPreview.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScrollBarSpacer)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSheetRotation)).BeginInit();
            this.SuspendLayout();
            // 
            // toolStripPreview
            // 
            this.toolStripPreview.ImageScalingSize = new System.Drawing.Size(22, 22);
            this.toolStripPreview.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonGoToTop,
            this.toolStripButtonGoToPrevious,
            this.toolStripButtonGoToNext,
            this.toolStripButtonGoToEnd,
            this.toolStripLabelDumpNo,
            this.toolStripComboBoxCurrentPage,
            this.toolStripLabelPageCount,
            this.toolStripSeparator1,
            this.toolStripLabelLayout,
            this.toolStripComboBoxLayout,
            this.toolStripSeparator2,
            this.toolStripButtonZoomIn,
            this.toolStripButtonZoomOut,
            this.toolStripButtonZoomNormal,
            this.toolStripButtonZoomAdjust,
            this.toolStripSeparator3,
            this.toolStripButtonShowHelp});
            resources.ApplyResources(this.toolStripPreview, "toolStripPreview");
            this.toolStripPreview.Name = "toolStripPreview";
            // 
            // toolStripButtonGoToTop
            // 
            this.toolStripButtonGoToTop.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGoToTop.Image = Resources.ToolGoToTop;
            resources.ApplyResources(this.toolStripButtonGoToTop, "toolStripButtonGoToTop");
            this.toolStripButtonGoToTop.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripButtonGoToTop.Name = "toolStripButtonGoToTop";
            this.toolStripButtonGoToTop.Click += new System.EventHandler(this.toolStripButtonGoToTop_Click);
            // 
            // toolStripButtonGoToPrevious
            // 
            this.toolStripButtonGoToPrevious.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGoToPrevious.Image = Resources.ToolGoToPrevious;
            resources.ApplyResources(this.toolStripButtonGoToPrevious, "toolStripButtonGoToPrevious");
            this.toolStripButtonGoToPrevious.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripButtonGoToPrevious.Name = "toolStripButtonGoToPrevious";
            this.toolStripButtonGoToPrevious.Click += new System.EventHandler(this.toolStripButtonGoToPrevious_Click);
            // 
            // toolStripButtonGoToNext
            // 
            this.toolStripButtonGoToNext.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGoToNext.Image = Resources.ToolGoToNext;
            resources.ApplyResources(this.toolStripButtonGoToNext, "toolStripButtonGoToNext");
            this.toolStripButtonGoToNext.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripButtonGoToNext.Name = "toolStripButtonGoToNext";
            this.toolStripButtonGoToNext.Click += new System.EventHandler(this.toolStripButtonGoToNext_Click);
            // 
            // toolStripButtonGoToEnd
            // 
            this.toolStripButtonGoToEnd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonGoToEnd.Image = Resources.ToolGoToEnd;
            resources.ApplyResources(this.toolStripButtonGoToEnd, "toolStripButtonGoToEnd");
            this.toolStripButtonGoToEnd.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripButtonGoToEnd.Name = "toolStripButtonGoToEnd";
            this.toolStripButtonGoToEnd.Click += new System.EventHandler(this.toolStripButtonGoToEnd_Click);
            // 
            // toolStripLabelDumpNo
            // 
            this.toolStripLabelDumpNo.Name = "toolStripLabelDumpNo";
            resources.ApplyResources(this.toolStripLabelDumpNo, "toolStripLabelDumpNo");
            // 
            // toolStripComboBoxCurrentPage
            // 
            this.toolStripComboBoxCurrentPage.DropDownWidth = 75;
            this.toolStripComboBoxCurrentPage.Name = "toolStripComboBoxCurrentPage";
            resources.ApplyResources(this.toolStripComboBoxCurrentPage, "toolStripComboBoxCurrentPage");
            this.toolStripComboBoxCurrentPage.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxCurrentPage_SelectedIndexChanged);
            this.toolStripComboBoxCurrentPage.KeyDown += new System.Windows.Forms.KeyEventHandler(this.toolStripComboBoxCurrentPage_KeyDown);
            // 
            // toolStripLabelPageCount
            // 
            this.toolStripLabelPageCount.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripLabelPageCount.Name = "toolStripLabelPageCount";
            resources.ApplyResources(this.toolStripLabelPageCount, "toolStripLabelPageCount");
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripLabelLayout
            // 
            this.toolStripLabelLayout.Name = "toolStripLabelLayout";
            resources.ApplyResources(this.toolStripLabelLayout, "toolStripLabelLayout");
            // 
            // toolStripComboBoxLayout
            // 
            this.toolStripComboBoxLayout.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.toolStripComboBoxLayout.Name = "toolStripComboBoxLayout";
            resources.ApplyResources(this.toolStripComboBoxLayout, "toolStripComboBoxLayout");
            this.toolStripComboBoxLayout.SelectedIndexChanged += new System.EventHandler(this.toolStripComboBoxLayout_SelectedIndexChanged);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonZoomIn
            // 
            this.toolStripButtonZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomIn.Image = Resources.ToolZoomIn;
            resources.ApplyResources(this.toolStripButtonZoomIn, "toolStripButtonZoomIn");
            this.toolStripButtonZoomIn.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripButtonZoomIn.Name = "toolStripButtonZoomIn";
            this.toolStripButtonZoomIn.Click += new System.EventHandler(this.toolStripButtonZoomIn_Click);
            // 
            // toolStripButtonZoomOut
            // 
            this.toolStripButtonZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomOut.Image = Resources.ToolZoomOut;
            resources.ApplyResources(this.toolStripButtonZoomOut, "toolStripButtonZoomOut");
            this.toolStripButtonZoomOut.Margin = new System.Windows.Forms.Padding(0, 2, 0, 2);
            this.toolStripButtonZoomOut.Name = "toolStripButtonZoomOut";
            this.toolStripButtonZoomOut.Click += new System.EventHandler(this.toolStripButtonZoomOut_Click);
            // 
            // toolStripButtonZoomNormal
            // 
            this.toolStripButtonZoomNormal.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomNormal.Image = Resources.ToolZoomNormal;
            resources.ApplyResources(this.toolStripButtonZoomNormal, "toolStripButtonZoomNormal");
            this.toolStripButtonZoomNormal.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonZoomNormal.Name = "toolStripButtonZoomNormal";
            this.toolStripButtonZoomNormal.Click += new System.EventHandler(this.toolStripButtonZoomNormal_Click);
            // 
            // toolStripButtonZoomAdjust
            // 
            this.toolStripButtonZoomAdjust.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonZoomAdjust.Image = Resources.ToolZoomAdjust;
            resources.ApplyResources(this.toolStripButtonZoomAdjust, "toolStripButtonZoomAdjust");
            this.toolStripButtonZoomAdjust.Margin = new System.Windows.Forms.Padding(1, 1, 2, 2);
            this.toolStripButtonZoomAdjust.Name = "toolStripButtonZoomAdjust";
            this.toolStripButtonZoomAdjust.Click += new System.EventHandler(this.toolStripButtonZoomAdjust_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripButtonShowHelp
            // 
            this.toolStripButtonShowHelp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonShowHelp.Image = Resources.ToolShowHelp;
            resources.ApplyResources(this.toolStripButtonShowHelp, "toolStripButtonShowHelp");
            this.toolStripButtonShowHelp.Name = "toolStripButtonShowHelp";
            this.toolStripButtonShowHelp.Click += new System.EventHandler(this.toolStripButtonShowHelp_Click);
            // 
            // hScrollBarPreview
            // 
            resources.ApplyResources(this.hScrollBarPreview, "hScrollBarPreview");
            this.hScrollBarPreview.LargeChange = 100;
            this.hScrollBarPreview.Name = "hScrollBarPreview";
            this.hScrollBarPreview.SmallChange = 10;
            this.hScrollBarPreview.Scroll += new System.Windows.Forms.ScrollEventHandler(this.hScrollBarPreview_Scroll);
            // 
            // vScrollBarPreview
            // 
            resources.ApplyResources(this.vScrollBarPreview, "vScrollBarPreview");
            this.vScrollBarPreview.LargeChange = 100;
            this.vScrollBarPreview.Name = "vScrollBarPreview";
            this.vScrollBarPreview.SmallChange = 10;
            this.vScrollBarPreview.Scroll += new System.Windows.Forms.ScrollEventHandler(this.vScrollBarPreview_Scroll);
            // 
            // pictureBoxScrollBarSpacer
            // 
            resources.ApplyResources(this.pictureBoxScrollBarSpacer, "pictureBoxScrollBarSpacer");
            this.pictureBoxScrollBarSpacer.BackColor = System.Drawing.SystemColors.Control;
            this.pictureBoxScrollBarSpacer.Name = "pictureBoxScrollBarSpacer";
            this.pictureBoxScrollBarSpacer.TabStop = false;
            // 
            // pictureBoxSheetRotation
            // 
            this.pictureBoxSheetRotation.BackColor = System.Drawing.SystemColors.Window;
            this.pictureBoxSheetRotation.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            resources.ApplyResources(this.pictureBoxSheetRotation, "pictureBoxSheetRotation");
            this.pictureBoxSheetRotation.Name = "pictureBoxSheetRotation";
            this.pictureBoxSheetRotation.TabStop = false;
            // 
            // PreviewWindow
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.pictureBoxSheetRotation);
            this.Controls.Add(this.pictureBoxScrollBarSpacer);
            this.Controls.Add(this.vScrollBarPreview);
            this.Controls.Add(this.hScrollBarPreview);
            this.Controls.Add(this.toolStripPreview);
            this.DoubleBuffered = true;
            this.KeyPreview = true;
            this.Name = "PreviewWindow";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.PreviewWindow_FormClosed);
            this.Load += new System.EventHandler(this.PreviewWindow_Load);
            this.Shown += new System.EventHandler(this.PreviewWindow_Shown);
            this.ResizeBegin += new System.EventHandler(this.PreviewWindow_ResizeBegin);
            this.ResizeEnd += new System.EventHandler(this.PreviewWindow_ResizeEnd);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PreviewWindow_HelpRequested);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.PreviewWindow_Paint);
            this.Resize += new System.EventHandler(this.PreviewWindow_Resize);
            this.SystemColorsChanged += new System.EventHandler(this.PreviewWindow_SystemColorsChanged);
            this.toolStripPreview.ResumeLayout(false);
            this.toolStripPreview.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxScrollBarSpacer)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBoxSheetRotation)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        System.Windows.Forms.ToolStrip toolStripPreview;
        System.Windows.Forms.ToolStripButton toolStripButtonZoomIn;
        System.Windows.Forms.ToolStripButton toolStripButtonZoomOut;
        System.Windows.Forms.HScrollBar hScrollBarPreview;
        System.Windows.Forms.VScrollBar vScrollBarPreview;
        System.Windows.Forms.PictureBox pictureBoxScrollBarSpacer;
        System.Windows.Forms.ToolStripButton toolStripButtonGoToPrevious;
        System.Windows.Forms.ToolStripButton toolStripButtonGoToNext;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        System.Windows.Forms.ToolStripButton toolStripButtonZoomNormal;
        System.Windows.Forms.ToolStripButton toolStripButtonZoomAdjust;
        System.Windows.Forms.ToolStripComboBox toolStripComboBoxCurrentPage;
        System.Windows.Forms.ToolStripLabel toolStripLabelPageCount;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        System.Windows.Forms.ToolStripButton toolStripButtonShowHelp;
        System.Windows.Forms.ToolStripLabel toolStripLabelDumpNo;
        System.Windows.Forms.PictureBox pictureBoxSheetRotation;
        System.Windows.Forms.ToolStripLabel toolStripLabelLayout;
        System.Windows.Forms.ToolStripComboBox toolStripComboBoxLayout;
        System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        System.Windows.Forms.ToolStripButton toolStripButtonGoToTop;
        System.Windows.Forms.ToolStripButton toolStripButtonGoToEnd;
    }
}
