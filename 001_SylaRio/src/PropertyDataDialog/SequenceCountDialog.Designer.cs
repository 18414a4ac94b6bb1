namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// クラス:SequenceCountDialog
    /// </summary>
    public partial class SequenceCountDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">
        /// 		true
        ///  : マネージ リソースが破棄される場合
        /// 		false
        ///  : アンマネージ リソースが破棄される場合
        /// </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

    
        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SequenceCountDialog));
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxSequenceDitail = new System.Windows.Forms.GroupBox();
            this.labelSequenceDetailUnit = new System.Windows.Forms.Label();
            this.numericNumberOfPrints = new System.Windows.Forms.NumericUpDown();
            this.labelSequenceDetail = new System.Windows.Forms.Label();
            this.groupBoxSequenceDitail.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericNumberOfPrints)).BeginInit();
            this.SuspendLayout();
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxSequenceDitail
            // 
            resources.ApplyResources(this.groupBoxSequenceDitail, "groupBoxSequenceDitail");
            this.groupBoxSequenceDitail.Controls.Add(this.labelSequenceDetailUnit);
            this.groupBoxSequenceDitail.Controls.Add(this.numericNumberOfPrints);
            this.groupBoxSequenceDitail.Controls.Add(this.labelSequenceDetail);
            this.groupBoxSequenceDitail.Name = "groupBoxSequenceDitail";
            this.groupBoxSequenceDitail.TabStop = false;
            // 
            // labelSequenceDetailUnit
            // 
            resources.ApplyResources(this.labelSequenceDetailUnit, "labelSequenceDetailUnit");
            this.labelSequenceDetailUnit.Name = "labelSequenceDetailUnit";
            // 
            // numericNumberOfPrints
            // 
            resources.ApplyResources(this.numericNumberOfPrints, "numericNumberOfPrints");
            this.numericNumberOfPrints.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericNumberOfPrints.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericNumberOfPrints.Name = "numericNumberOfPrints";
            this.numericNumberOfPrints.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericNumberOfPrints.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericNumberOfPrints.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericNumberOfPrints.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericNumberOfPrints.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelSequenceDetail
            // 
            resources.ApplyResources(this.labelSequenceDetail, "labelSequenceDetail");
            this.labelSequenceDetail.Name = "labelSequenceDetail";
            // 
            // SequenceCountDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxSequenceDitail);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SequenceCountDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PriceInputRangeDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PriceInputRangeDialog_HelpRequested);
            this.groupBoxSequenceDitail.ResumeLayout(false);
            this.groupBoxSequenceDitail.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericNumberOfPrints)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.GroupBox groupBoxSequenceDitail;
        private System.Windows.Forms.Label labelSequenceDetail;
        private System.Windows.Forms.NumericUpDown numericNumberOfPrints;
        private System.Windows.Forms.Label labelSequenceDetailUnit;

    }
}
