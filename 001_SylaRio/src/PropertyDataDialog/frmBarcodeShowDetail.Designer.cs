namespace SylaRio.PropertyDataDialog
{
    partial class frmBarcodeShowDetail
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

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmBarcodeShowDetail));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.labelFontWidthUnit = new System.Windows.Forms.Label();
            this.labelFontHeightUnit = new System.Windows.Forms.Label();
            this.nupLinePitch = new System.Windows.Forms.NumericUpDown();
            this.nupPitch = new System.Windows.Forms.NumericUpDown();
            this.cmbWidth = new System.Windows.Forms.ComboBox();
            this.cmbHeight = new System.Windows.Forms.ComboBox();
            this.cmbFontName = new System.Windows.Forms.ComboBox();
            this.lblLinePitch = new System.Windows.Forms.Label();
            this.lblPitch = new System.Windows.Forms.Label();
            this.lblWidth = new System.Windows.Forms.Label();
            this.lblHeight = new System.Windows.Forms.Label();
            this.lblFontName = new System.Windows.Forms.Label();
            this.btnClose = new System.Windows.Forms.Button();
            this.groupBoxRelativePosition = new System.Windows.Forms.GroupBox();
            this.labelUnderlyingObject = new System.Windows.Forms.Label();
            this.labelRelativeValueUnit = new System.Windows.Forms.Label();
            this.numericUpDownRelativeValue = new System.Windows.Forms.NumericUpDown();
            this.labelRelativeValue = new System.Windows.Forms.Label();
            this.comboBoxUnderlyingObject = new System.Windows.Forms.ComboBox();
            this.groupBox1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLinePitch)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupPitch)).BeginInit();
            this.groupBoxRelativePosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelativeValue)).BeginInit();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.label4);
            this.groupBox1.Controls.Add(this.label3);
            this.groupBox1.Controls.Add(this.labelFontWidthUnit);
            this.groupBox1.Controls.Add(this.labelFontHeightUnit);
            this.groupBox1.Controls.Add(this.nupLinePitch);
            this.groupBox1.Controls.Add(this.nupPitch);
            this.groupBox1.Controls.Add(this.cmbWidth);
            this.groupBox1.Controls.Add(this.cmbHeight);
            this.groupBox1.Controls.Add(this.cmbFontName);
            this.groupBox1.Controls.Add(this.lblLinePitch);
            this.groupBox1.Controls.Add(this.lblPitch);
            this.groupBox1.Controls.Add(this.lblWidth);
            this.groupBox1.Controls.Add(this.lblHeight);
            this.groupBox1.Controls.Add(this.lblFontName);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.label4.Name = "label4";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.label3.Name = "label3";
            // 
            // labelFontWidthUnit
            // 
            resources.ApplyResources(this.labelFontWidthUnit, "labelFontWidthUnit");
            this.labelFontWidthUnit.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelFontWidthUnit.Name = "labelFontWidthUnit";
            // 
            // labelFontHeightUnit
            // 
            resources.ApplyResources(this.labelFontHeightUnit, "labelFontHeightUnit");
            this.labelFontHeightUnit.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelFontHeightUnit.Name = "labelFontHeightUnit";
            // 
            // nupLinePitch
            // 
            resources.ApplyResources(this.nupLinePitch, "nupLinePitch");
            this.nupLinePitch.DecimalPlaces = 1;
            this.nupLinePitch.Name = "nupLinePitch";
            this.nupLinePitch.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.nupLinePitch.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.nupLinePitch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.nupLinePitch.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // nupPitch
            // 
            resources.ApplyResources(this.nupPitch, "nupPitch");
            this.nupPitch.DecimalPlaces = 1;
            this.nupPitch.Name = "nupPitch";
            this.nupPitch.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.nupPitch.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.nupPitch.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.nupPitch.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // cmbWidth
            // 
            resources.ApplyResources(this.cmbWidth, "cmbWidth");
            this.cmbWidth.FormattingEnabled = true;
            this.cmbWidth.Name = "cmbWidth";
            this.cmbWidth.SelectionChangeCommitted += new System.EventHandler(this.cmbWidth_SelectionChangeCommitted);
            this.cmbWidth.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBox_KeyDown);
            this.cmbWidth.Validating += new System.ComponentModel.CancelEventHandler(this.cmbWidth_Validating);
            // 
            // cmbHeight
            // 
            resources.ApplyResources(this.cmbHeight, "cmbHeight");
            this.cmbHeight.FormattingEnabled = true;
            this.cmbHeight.Name = "cmbHeight";
            this.cmbHeight.SelectionChangeCommitted += new System.EventHandler(this.cmbHeight_SelectionChangeCommitted);
            this.cmbHeight.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ComboBox_KeyDown);
            this.cmbHeight.Validating += new System.ComponentModel.CancelEventHandler(this.cmbHeight_Validating);
            // 
            // cmbFontName
            // 
            resources.ApplyResources(this.cmbFontName, "cmbFontName");
            this.cmbFontName.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFontName.FormattingEnabled = true;
            this.cmbFontName.Name = "cmbFontName";
            this.cmbFontName.SelectionChangeCommitted += new System.EventHandler(this.cmbFontName_SelectionChangeCommitted);
            // 
            // lblLinePitch
            // 
            resources.ApplyResources(this.lblLinePitch, "lblLinePitch");
            this.lblLinePitch.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.lblLinePitch.Name = "lblLinePitch";
            // 
            // lblPitch
            // 
            resources.ApplyResources(this.lblPitch, "lblPitch");
            this.lblPitch.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.lblPitch.Name = "lblPitch";
            // 
            // lblWidth
            // 
            resources.ApplyResources(this.lblWidth, "lblWidth");
            this.lblWidth.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.lblWidth.Name = "lblWidth";
            // 
            // lblHeight
            // 
            resources.ApplyResources(this.lblHeight, "lblHeight");
            this.lblHeight.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.lblHeight.Name = "lblHeight";
            // 
            // lblFontName
            // 
            resources.ApplyResources(this.lblFontName, "lblFontName");
            this.lblFontName.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.lblFontName.Name = "lblFontName";
            // 
            // btnClose
            // 
            resources.ApplyResources(this.btnClose, "btnClose");
            this.btnClose.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.btnClose.Name = "btnClose";
            this.btnClose.UseVisualStyleBackColor = true;
            this.btnClose.Click += new System.EventHandler(this.btnClose_Click);
            // 
            // groupBoxRelativePosition
            // 
            resources.ApplyResources(this.groupBoxRelativePosition, "groupBoxRelativePosition");
            this.groupBoxRelativePosition.Controls.Add(this.labelUnderlyingObject);
            this.groupBoxRelativePosition.Controls.Add(this.labelRelativeValueUnit);
            this.groupBoxRelativePosition.Controls.Add(this.numericUpDownRelativeValue);
            this.groupBoxRelativePosition.Controls.Add(this.labelRelativeValue);
            this.groupBoxRelativePosition.Controls.Add(this.comboBoxUnderlyingObject);
            this.groupBoxRelativePosition.Name = "groupBoxRelativePosition";
            this.groupBoxRelativePosition.TabStop = false;
            // 
            // labelUnderlyingObject
            // 
            resources.ApplyResources(this.labelUnderlyingObject, "labelUnderlyingObject");
            this.labelUnderlyingObject.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelUnderlyingObject.Name = "labelUnderlyingObject";
            // 
            // labelRelativeValueUnit
            // 
            resources.ApplyResources(this.labelRelativeValueUnit, "labelRelativeValueUnit");
            this.labelRelativeValueUnit.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelRelativeValueUnit.Name = "labelRelativeValueUnit";
            // 
            // numericUpDownRelativeValue
            // 
            resources.ApplyResources(this.numericUpDownRelativeValue, "numericUpDownRelativeValue");
            this.numericUpDownRelativeValue.DecimalPlaces = 3;
            this.numericUpDownRelativeValue.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            this.numericUpDownRelativeValue.Name = "numericUpDownRelativeValue";
            this.numericUpDownRelativeValue.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownRelativeValue.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownRelativeValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownRelativeValue.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelRelativeValue
            // 
            resources.ApplyResources(this.labelRelativeValue, "labelRelativeValue");
            this.labelRelativeValue.ImageKey = SylaRio.Language.Strings.ApplicationCommentELabeDesigner;
            this.labelRelativeValue.Name = "labelRelativeValue";
            // 
            // comboBoxUnderlyingObject
            // 
            resources.ApplyResources(this.comboBoxUnderlyingObject, "comboBoxUnderlyingObject");
            this.comboBoxUnderlyingObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnderlyingObject.FormattingEnabled = true;
            this.comboBoxUnderlyingObject.Name = "comboBoxUnderlyingObject";
            this.comboBoxUnderlyingObject.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUnderlyingObject_SelectionChangeCommitted);
            // 
            // frmBarcodeShowDetail
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRelativePosition);
            this.Controls.Add(this.btnClose);
            this.Controls.Add(this.groupBox1);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "frmBarcodeShowDetail";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.frmBarcodeShowDetail_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.frmBarcodeShowDetail_HelpRequested);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nupLinePitch)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.nupPitch)).EndInit();
            this.groupBoxRelativePosition.ResumeLayout(false);
            this.groupBoxRelativePosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelativeValue)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Label lblFontName;
        private System.Windows.Forms.Label lblHeight;
        private System.Windows.Forms.ComboBox cmbFontName;
        private System.Windows.Forms.Label lblLinePitch;
        private System.Windows.Forms.Label lblPitch;
        private System.Windows.Forms.Label lblWidth;
        private System.Windows.Forms.Button btnClose;
        private System.Windows.Forms.NumericUpDown nupPitch;
        private System.Windows.Forms.ComboBox cmbWidth;
        private System.Windows.Forms.ComboBox cmbHeight;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label labelFontWidthUnit;
        private System.Windows.Forms.Label labelFontHeightUnit;
        private System.Windows.Forms.NumericUpDown nupLinePitch;
        private System.Windows.Forms.GroupBox groupBoxRelativePosition;
        private System.Windows.Forms.Label labelRelativeValueUnit;
        private System.Windows.Forms.NumericUpDown numericUpDownRelativeValue;
        private System.Windows.Forms.Label labelRelativeValue;
        private System.Windows.Forms.ComboBox comboBoxUnderlyingObject;
        private System.Windows.Forms.Label labelUnderlyingObject;
    }
}
