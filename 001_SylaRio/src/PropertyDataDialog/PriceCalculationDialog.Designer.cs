namespace SylaRio.PropertyDataDialog
{
    partial class PriceCalculationDialog
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriceCalculationDialog));
            this.groupBoxPriceCalculation = new System.Windows.Forms.GroupBox();
            this.labelRateUnit2 = new System.Windows.Forms.Label();
            this.labelRate2 = new System.Windows.Forms.Label();
            this.labelRateTitle2 = new System.Windows.Forms.Label();
            this.labelRateUnit = new System.Windows.Forms.Label();
            this.labelRate = new System.Windows.Forms.Label();
            this.labelRateTitle = new System.Windows.Forms.Label();
            this.comboBoxRoundingDigits = new System.Windows.Forms.ComboBox();
            this.comboBoxRounding = new System.Windows.Forms.ComboBox();
            this.comboBoxCalculationProcess = new System.Windows.Forms.ComboBox();
            this.labelCalculationProcess = new System.Windows.Forms.Label();
            this.buttonClose = new System.Windows.Forms.Button();
            this.labelDescription = new System.Windows.Forms.Label();
            this.textBoxDescription = new System.Windows.Forms.TextBox();
            System.Windows.Forms.Label labelRounding = new System.Windows.Forms.Label();
            System.Windows.Forms.Label labelRoundingDigits = new System.Windows.Forms.Label();
            this.groupBoxPriceCalculation.SuspendLayout();
            this.SuspendLayout();
            // 
            // labelRounding
            // 
            resources.ApplyResources(labelRounding, "labelRounding");
            labelRounding.Name = "labelRounding";
            // 
            // labelRoundingDigits
            // 
            resources.ApplyResources(labelRoundingDigits, "labelRoundingDigits");
            labelRoundingDigits.Name = "labelRoundingDigits";
            // 
            // groupBoxPriceCalculation
            // 
            resources.ApplyResources(this.groupBoxPriceCalculation, "groupBoxPriceCalculation");
            this.groupBoxPriceCalculation.Controls.Add(this.labelRateUnit2);
            this.groupBoxPriceCalculation.Controls.Add(this.labelRate2);
            this.groupBoxPriceCalculation.Controls.Add(this.labelRateTitle2);
            this.groupBoxPriceCalculation.Controls.Add(this.labelRateUnit);
            this.groupBoxPriceCalculation.Controls.Add(this.labelRate);
            this.groupBoxPriceCalculation.Controls.Add(this.labelRateTitle);
            this.groupBoxPriceCalculation.Controls.Add(this.comboBoxRoundingDigits);
            this.groupBoxPriceCalculation.Controls.Add(labelRoundingDigits);
            this.groupBoxPriceCalculation.Controls.Add(this.comboBoxRounding);
            this.groupBoxPriceCalculation.Controls.Add(this.comboBoxCalculationProcess);
            this.groupBoxPriceCalculation.Controls.Add(labelRounding);
            this.groupBoxPriceCalculation.Controls.Add(this.labelCalculationProcess);
            this.groupBoxPriceCalculation.Name = "groupBoxPriceCalculation";
            this.groupBoxPriceCalculation.TabStop = false;
            // 
            // labelRateUnit2
            // 
            resources.ApplyResources(this.labelRateUnit2, "labelRateUnit2");
            this.labelRateUnit2.Name = "labelRateUnit2";
            // 
            // labelRate2
            // 
            this.labelRate2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelRate2, "labelRate2");
            this.labelRate2.Name = "labelRate2";
            // 
            // labelRateTitle2
            // 
            resources.ApplyResources(this.labelRateTitle2, "labelRateTitle2");
            this.labelRateTitle2.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelRateTitle2.Name = "labelRateTitle2";
            // 
            // labelRateUnit
            // 
            resources.ApplyResources(this.labelRateUnit, "labelRateUnit");
            this.labelRateUnit.Name = "labelRateUnit";
            // 
            // labelRate
            // 
            this.labelRate.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            resources.ApplyResources(this.labelRate, "labelRate");
            this.labelRate.Name = "labelRate";
            // 
            // labelRateTitle
            // 
            resources.ApplyResources(this.labelRateTitle, "labelRateTitle");
            this.labelRateTitle.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.labelRateTitle.Name = "labelRateTitle";
            // 
            // comboBoxRoundingDigits
            // 
            resources.ApplyResources(this.comboBoxRoundingDigits, "comboBoxRoundingDigits");
            this.comboBoxRoundingDigits.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRoundingDigits.FormattingEnabled = true;
            this.comboBoxRoundingDigits.Name = "comboBoxRoundingDigits";
            this.comboBoxRoundingDigits.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRoundingDigits_SelectionChangeCommitted);
            // 
            // comboBoxRounding
            // 
            resources.ApplyResources(this.comboBoxRounding, "comboBoxRounding");
            this.comboBoxRounding.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxRounding.FormattingEnabled = true;
            this.comboBoxRounding.Name = "comboBoxRounding";
            this.comboBoxRounding.SelectionChangeCommitted += new System.EventHandler(this.comboBoxRounding_SelectionChangeCommitted);
            // 
            // comboBoxCalculationProcess
            // 
            resources.ApplyResources(this.comboBoxCalculationProcess, "comboBoxCalculationProcess");
            this.comboBoxCalculationProcess.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCalculationProcess.FormattingEnabled = true;
            this.comboBoxCalculationProcess.Name = "comboBoxCalculationProcess";
            this.comboBoxCalculationProcess.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCalculationProcess_SelectionChangeCommitted);
            // 
            // labelCalculationProcess
            // 
            resources.ApplyResources(this.labelCalculationProcess, "labelCalculationProcess");
            this.labelCalculationProcess.Name = "labelCalculationProcess";
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // labelDescription
            // 
            resources.ApplyResources(this.labelDescription, "labelDescription");
            this.labelDescription.Name = "labelDescription";
            // 
            // textBoxDescription
            // 
            resources.ApplyResources(this.textBoxDescription, "textBoxDescription");
            this.textBoxDescription.Name = "textBoxDescription";
            this.textBoxDescription.ReadOnly = true;
            this.textBoxDescription.TabStop = false;
            // 
            // PriceCalculationDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxDescription);
            this.Controls.Add(this.labelDescription);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxPriceCalculation);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriceCalculationDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PriceCalculationDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PriceCalculationDialog_HelpRequested);
            this.groupBoxPriceCalculation.ResumeLayout(false);
            this.groupBoxPriceCalculation.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxPriceCalculation;
        private System.Windows.Forms.Label labelCalculationProcess;
        private System.Windows.Forms.ComboBox comboBoxRounding;
        private System.Windows.Forms.ComboBox comboBoxCalculationProcess;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.ComboBox comboBoxRoundingDigits;
        private System.Windows.Forms.Label labelRateUnit;
        private System.Windows.Forms.Label labelRate;
        private System.Windows.Forms.Label labelRateTitle;
        private System.Windows.Forms.Label labelDescription;
        private System.Windows.Forms.TextBox textBoxDescription;
        private System.Windows.Forms.Label labelRateUnit2;
        private System.Windows.Forms.Label labelRate2;
        private System.Windows.Forms.Label labelRateTitle2;
    }
}
