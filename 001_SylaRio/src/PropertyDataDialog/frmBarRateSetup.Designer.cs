namespace SylaRio.PropertyDataDialog
{
    public partial class frmBarRateSetup : DetailForm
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

        #region Windows フォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBarRateSetup));
            this.lblNarrowSpaceWidth = new System.Windows.Forms.Label();
            this.lblWideSpaceWidth = new System.Windows.Forms.Label();
            this.lblNarrowBarWidth = new System.Windows.Forms.Label();
            this.lblWideBarWidth = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.grpBarcodeSetup = new System.Windows.Forms.GroupBox();
            this.nupWideBarWidth = new System.Windows.Forms.NumericUpDown();
            this.nupNarrowBarWidth = new System.Windows.Forms.NumericUpDown();
            this.nupWideSpaceWidth = new System.Windows.Forms.NumericUpDown();
            this.nupNarrowSpaceWidth = new System.Windows.Forms.NumericUpDown();
            this.grpBarcodeSetup.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupWideBarWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupNarrowBarWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupWideSpaceWidth)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupNarrowSpaceWidth)).BeginInit();
            this.SuspendLayout();
            // 
            // lblNarrowSpaceWidth
            // 
            resources.ApplyResources(this.lblNarrowSpaceWidth, "lblNarrowSpaceWidth");
            this.lblNarrowSpaceWidth.Name = "lblNarrowSpaceWidth";
            // 
            // lblWideSpaceWidth
            // 
            resources.ApplyResources(this.lblWideSpaceWidth, "lblWideSpaceWidth");
            this.lblWideSpaceWidth.Name = "lblWideSpaceWidth";
            // 
            // lblNarrowBarWidth
            // 
            resources.ApplyResources(this.lblNarrowBarWidth, "lblNarrowBarWidth");
            this.lblNarrowBarWidth.Name = "lblNarrowBarWidth";
            // 
            // lblWideBarWidth
            // 
            resources.ApplyResources(this.lblWideBarWidth, "lblWideBarWidth");
            this.lblWideBarWidth.Name = "lblWideBarWidth";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // grpBarcodeSetup
            // 
            resources.ApplyResources(this.grpBarcodeSetup, "grpBarcodeSetup");
            this.grpBarcodeSetup.Controls.Add(this.nupWideBarWidth);
            this.grpBarcodeSetup.Controls.Add(this.nupNarrowBarWidth);
            this.grpBarcodeSetup.Controls.Add(this.nupWideSpaceWidth);
            this.grpBarcodeSetup.Controls.Add(this.nupNarrowSpaceWidth);
            this.grpBarcodeSetup.Controls.Add(this.label4);
            this.grpBarcodeSetup.Controls.Add(this.lblNarrowSpaceWidth);
            this.grpBarcodeSetup.Controls.Add(this.label3);
            this.grpBarcodeSetup.Controls.Add(this.lblWideSpaceWidth);
            this.grpBarcodeSetup.Controls.Add(this.label2);
            this.grpBarcodeSetup.Controls.Add(this.lblNarrowBarWidth);
            this.grpBarcodeSetup.Controls.Add(this.label1);
            this.grpBarcodeSetup.Controls.Add(this.lblWideBarWidth);
            this.grpBarcodeSetup.Name = "grpBarcodeSetup";
            this.grpBarcodeSetup.TabStop = false;
            // 
            // nupWideBarWidth
            // 
            resources.ApplyResources(this.nupWideBarWidth, "nupWideBarWidth");
            this.nupWideBarWidth.Name = "nupWideBarWidth";
            this.nupWideBarWidth.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.nupWideBarWidth.Validating += new System.ComponentModel.CancelEventHandler(this.nupCommon_Validating);
            this.nupWideBarWidth.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.nupWideBarWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nupCommon_KeyDown);
            // 
            // nupNarrowBarWidth
            // 
            resources.ApplyResources(this.nupNarrowBarWidth, "nupNarrowBarWidth");
            this.nupNarrowBarWidth.Name = "nupNarrowBarWidth";
            this.nupNarrowBarWidth.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.nupNarrowBarWidth.Validating += new System.ComponentModel.CancelEventHandler(this.nupCommon_Validating);
            this.nupNarrowBarWidth.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.nupNarrowBarWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nupCommon_KeyDown);
            // 
            // nupWideSpaceWidth
            // 
            resources.ApplyResources(this.nupWideSpaceWidth, "nupWideSpaceWidth");
            this.nupWideSpaceWidth.Name = "nupWideSpaceWidth";
            this.nupWideSpaceWidth.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.nupWideSpaceWidth.Validating += new System.ComponentModel.CancelEventHandler(this.nupCommon_Validating);
            this.nupWideSpaceWidth.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.nupWideSpaceWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nupCommon_KeyDown);
            // 
            // nupNarrowSpaceWidth
            // 
            resources.ApplyResources(this.nupNarrowSpaceWidth, "nupNarrowSpaceWidth");
            this.nupNarrowSpaceWidth.Name = "nupNarrowSpaceWidth";
            this.nupNarrowSpaceWidth.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.nupNarrowSpaceWidth.Validating += new System.ComponentModel.CancelEventHandler(this.nupCommon_Validating);
            this.nupNarrowSpaceWidth.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.nupNarrowSpaceWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.nupCommon_KeyDown);
            // 
            // frmBarRateSetup
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.grpBarcodeSetup);
            this.Controls.Add(this.btnClose);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBarRateSetup";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmBarRateSetup_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmBarRateSetup_HelpRequested);
            this.grpBarcodeSetup.ResumeLayout(false);
            this.grpBarcodeSetup.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupWideBarWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupNarrowBarWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupWideSpaceWidth)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupNarrowSpaceWidth)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion
        private System.Windows.Forms.Label lblNarrowSpaceWidth;
        private System.Windows.Forms.Label lblWideSpaceWidth;
        private System.Windows.Forms.Label lblNarrowBarWidth;
        private System.Windows.Forms.Label lblWideBarWidth;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.GroupBox grpBarcodeSetup;
        private System.Windows.Forms.NumericUpDown nupNarrowSpaceWidth;
        private System.Windows.Forms.NumericUpDown nupWideBarWidth;
        private System.Windows.Forms.NumericUpDown nupNarrowBarWidth;
        private System.Windows.Forms.NumericUpDown nupWideSpaceWidth;
	}
}
