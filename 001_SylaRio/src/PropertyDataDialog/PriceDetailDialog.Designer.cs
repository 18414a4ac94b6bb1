namespace SylaRio.PropertyDataDialog {
    partial class PriceDetailDialog {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region コンポーネント デザイナで生成されたコード

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PriceDetailDialog));
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.checkBoxJustifyVerticalCenter = new System.Windows.Forms.CheckBox();
            this.checkBoxJustifyBottom = new System.Windows.Forms.CheckBox();
            this.checkBoxJustifyTop = new System.Windows.Forms.CheckBox();
            this.checkBoxProportional = new System.Windows.Forms.CheckBox();
            this.checkBoxFontUnderLine = new System.Windows.Forms.CheckBox();
            this.checkBoxFontItalic = new System.Windows.Forms.CheckBox();
            this.checkBoxFontBold = new System.Windows.Forms.CheckBox();
            this.groupBoxRelativePosition = new System.Windows.Forms.GroupBox();
            this.labelUnderlyingObject = new System.Windows.Forms.Label();
            this.labelRelativeValueUnit = new System.Windows.Forms.Label();
            this.numericUpDownRelativeValue = new System.Windows.Forms.NumericUpDown();
            this.labelRelativeValue = new System.Windows.Forms.Label();
            this.comboBoxUnderlyingObject = new System.Windows.Forms.ComboBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxPriceFormat = new System.Windows.Forms.GroupBox();
            this.numericUpDownDecimalPoint = new System.Windows.Forms.NumericUpDown();
            this.comboBoxDigitGrouping = new System.Windows.Forms.ComboBox();
            this.comboBoxCurrencySymbol = new System.Windows.Forms.ComboBox();
            this.labelDecimalPoint = new System.Windows.Forms.Label();
            this.labelDigitGrouping = new System.Windows.Forms.Label();
            this.labelCurrencySymbol = new System.Windows.Forms.Label();
            this.groupBoxTypefaceAndFormat = new System.Windows.Forms.GroupBox();
            this.checkBoxTextEditingForLorveVelCompatibility = new System.Windows.Forms.CheckBox();
            this.groupBoxRectangleAdjust = new System.Windows.Forms.GroupBox();
            this.checkBoxUseRectangleAdjust = new System.Windows.Forms.CheckBox();
            this.numericUpDownRectangleAdjust = new System.Windows.Forms.NumericUpDown();
            this.labelWidthUnit = new System.Windows.Forms.Label();
            this.labelRectangleAdjust = new System.Windows.Forms.Label();
            this.groupBoxRelativePosition.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelativeValue)).BeginInit();
            this.groupBoxPriceFormat.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalPoint)).BeginInit();
            this.groupBoxTypefaceAndFormat.SuspendLayout();
            this.groupBoxRectangleAdjust.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRectangleAdjust)).BeginInit();
            this.SuspendLayout();
            // 
            // toolTip
            // 
            this.toolTip.ShowAlways = true;
            // 
            // checkBoxJustifyVerticalCenter
            // 
            resources.ApplyResources(this.checkBoxJustifyVerticalCenter, "checkBoxJustifyVerticalCenter");
            this.checkBoxJustifyVerticalCenter.AutoCheck = false;
            this.checkBoxJustifyVerticalCenter.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxJustifyVerticalCenter.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxJustifyVerticalCenter.Image = global::SylaRio.Properties.Resources.ToolAlignmentMiddle;
            this.checkBoxJustifyVerticalCenter.Name = "checkBoxJustifyVerticalCenter";
            this.toolTip.SetToolTip(this.checkBoxJustifyVerticalCenter, resources.GetString("checkBoxJustifyVerticalCenter.ToolTip"));
            this.checkBoxJustifyVerticalCenter.UseVisualStyleBackColor = true;
            this.checkBoxJustifyVerticalCenter.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxJustifyBottom
            // 
            resources.ApplyResources(this.checkBoxJustifyBottom, "checkBoxJustifyBottom");
            this.checkBoxJustifyBottom.AutoCheck = false;
            this.checkBoxJustifyBottom.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxJustifyBottom.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxJustifyBottom.Image = global::SylaRio.Properties.Resources.ToolAlignmentBottom;
            this.checkBoxJustifyBottom.Name = "checkBoxJustifyBottom";
            this.toolTip.SetToolTip(this.checkBoxJustifyBottom, resources.GetString("checkBoxJustifyBottom.ToolTip"));
            this.checkBoxJustifyBottom.UseVisualStyleBackColor = true;
            this.checkBoxJustifyBottom.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxJustifyTop
            // 
            resources.ApplyResources(this.checkBoxJustifyTop, "checkBoxJustifyTop");
            this.checkBoxJustifyTop.AutoCheck = false;
            this.checkBoxJustifyTop.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxJustifyTop.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxJustifyTop.Image = global::SylaRio.Properties.Resources.ToolAlignmentTop;
            this.checkBoxJustifyTop.Name = "checkBoxJustifyTop";
            this.toolTip.SetToolTip(this.checkBoxJustifyTop, resources.GetString("checkBoxJustifyTop.ToolTip"));
            this.checkBoxJustifyTop.UseVisualStyleBackColor = true;
            this.checkBoxJustifyTop.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxProportional
            // 
            resources.ApplyResources(this.checkBoxProportional, "checkBoxProportional");
            this.checkBoxProportional.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxProportional.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxProportional.Image = global::SylaRio.Properties.Resources.ToolFontProportional;
            this.checkBoxProportional.Name = "checkBoxProportional";
            this.toolTip.SetToolTip(this.checkBoxProportional, resources.GetString("checkBoxProportional.ToolTip"));
            this.checkBoxProportional.UseVisualStyleBackColor = true;
            this.checkBoxProportional.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxFontUnderLine
            // 
            resources.ApplyResources(this.checkBoxFontUnderLine, "checkBoxFontUnderLine");
            this.checkBoxFontUnderLine.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxFontUnderLine.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxFontUnderLine.Image = global::SylaRio.Properties.Resources.ToolFontUnderLine;
            this.checkBoxFontUnderLine.Name = "checkBoxFontUnderLine";
            this.toolTip.SetToolTip(this.checkBoxFontUnderLine, resources.GetString("checkBoxFontUnderLine.ToolTip"));
            this.checkBoxFontUnderLine.UseVisualStyleBackColor = true;
            this.checkBoxFontUnderLine.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxFontItalic
            // 
            resources.ApplyResources(this.checkBoxFontItalic, "checkBoxFontItalic");
            this.checkBoxFontItalic.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxFontItalic.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxFontItalic.Image = global::SylaRio.Properties.Resources.ToolFontItalic;
            this.checkBoxFontItalic.Name = "checkBoxFontItalic";
            this.toolTip.SetToolTip(this.checkBoxFontItalic, resources.GetString("checkBoxFontItalic.ToolTip"));
            this.checkBoxFontItalic.UseVisualStyleBackColor = true;
            this.checkBoxFontItalic.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxFontBold
            // 
            resources.ApplyResources(this.checkBoxFontBold, "checkBoxFontBold");
            this.checkBoxFontBold.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            this.checkBoxFontBold.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            this.checkBoxFontBold.Image = global::SylaRio.Properties.Resources.ToolFontBold;
            this.checkBoxFontBold.Name = "checkBoxFontBold";
            this.toolTip.SetToolTip(this.checkBoxFontBold, resources.GetString("checkBoxFontBold.ToolTip"));
            this.checkBoxFontBold.UseVisualStyleBackColor = true;
            this.checkBoxFontBold.Click += new System.EventHandler(this.CheckBox_Click);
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
            this.labelUnderlyingObject.Name = "labelUnderlyingObject";
            // 
            // labelRelativeValueUnit
            // 
            resources.ApplyResources(this.labelRelativeValueUnit, "labelRelativeValueUnit");
            this.labelRelativeValueUnit.Name = "labelRelativeValueUnit";
            // 
            // numericUpDownRelativeValue
            // 
            this.numericUpDownRelativeValue.DecimalPlaces = 3;
            resources.ApplyResources(this.numericUpDownRelativeValue, "numericUpDownRelativeValue");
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
            this.labelRelativeValue.Name = "labelRelativeValue";
            // 
            // comboBoxUnderlyingObject
            // 
            resources.ApplyResources(this.comboBoxUnderlyingObject, "comboBoxUnderlyingObject");
            this.comboBoxUnderlyingObject.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUnderlyingObject.DropDownWidth = 206;
            this.comboBoxUnderlyingObject.FormattingEnabled = true;
            this.comboBoxUnderlyingObject.Name = "comboBoxUnderlyingObject";
            this.comboBoxUnderlyingObject.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUnderlyingObject_SelectionChangeCommitted);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxPriceFormat
            // 
            resources.ApplyResources(this.groupBoxPriceFormat, "groupBoxPriceFormat");
            this.groupBoxPriceFormat.Controls.Add(this.numericUpDownDecimalPoint);
            this.groupBoxPriceFormat.Controls.Add(this.comboBoxDigitGrouping);
            this.groupBoxPriceFormat.Controls.Add(this.comboBoxCurrencySymbol);
            this.groupBoxPriceFormat.Controls.Add(this.labelDecimalPoint);
            this.groupBoxPriceFormat.Controls.Add(this.labelDigitGrouping);
            this.groupBoxPriceFormat.Controls.Add(this.labelCurrencySymbol);
            this.groupBoxPriceFormat.Name = "groupBoxPriceFormat";
            this.groupBoxPriceFormat.TabStop = false;
            // 
            // numericUpDownDecimalPoint
            // 
            resources.ApplyResources(this.numericUpDownDecimalPoint, "numericUpDownDecimalPoint");
            this.numericUpDownDecimalPoint.Name = "numericUpDownDecimalPoint";
            this.numericUpDownDecimalPoint.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownDecimalPoint.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownDecimalPoint.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownDecimalPoint.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // comboBoxDigitGrouping
            // 
            resources.ApplyResources(this.comboBoxDigitGrouping, "comboBoxDigitGrouping");
            this.comboBoxDigitGrouping.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxDigitGrouping.FormattingEnabled = true;
            this.comboBoxDigitGrouping.Name = "comboBoxDigitGrouping";
            this.comboBoxDigitGrouping.SelectionChangeCommitted += new System.EventHandler(this.comboBoxDigitGrouping_SelectionChangeCommitted);
            // 
            // comboBoxCurrencySymbol
            // 
            resources.ApplyResources(this.comboBoxCurrencySymbol, "comboBoxCurrencySymbol");
            this.comboBoxCurrencySymbol.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCurrencySymbol.FormattingEnabled = true;
            this.comboBoxCurrencySymbol.Name = "comboBoxCurrencySymbol";
            this.comboBoxCurrencySymbol.SelectionChangeCommitted += new System.EventHandler(this.comboBoxCurrencySymbol_SelectionChangeCommitted);
            // 
            // labelDecimalPoint
            // 
            resources.ApplyResources(this.labelDecimalPoint, "labelDecimalPoint");
            this.labelDecimalPoint.Name = "labelDecimalPoint";
            // 
            // labelDigitGrouping
            // 
            resources.ApplyResources(this.labelDigitGrouping, "labelDigitGrouping");
            this.labelDigitGrouping.Name = "labelDigitGrouping";
            // 
            // labelCurrencySymbol
            // 
            resources.ApplyResources(this.labelCurrencySymbol, "labelCurrencySymbol");
            this.labelCurrencySymbol.Name = "labelCurrencySymbol";
            // 
            // groupBoxTypefaceAndFormat
            // 
            resources.ApplyResources(this.groupBoxTypefaceAndFormat, "groupBoxTypefaceAndFormat");
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxJustifyVerticalCenter);
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxJustifyBottom);
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxJustifyTop);
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxProportional);
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxFontUnderLine);
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxFontItalic);
            this.groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxFontBold);
            this.groupBoxTypefaceAndFormat.Name = "groupBoxTypefaceAndFormat";
            this.groupBoxTypefaceAndFormat.TabStop = false;
            // 
            // checkBoxTextEditingForLorveVelCompatibility
            // 
            resources.ApplyResources(this.checkBoxTextEditingForLorveVelCompatibility, "checkBoxTextEditingForLorveVelCompatibility");
            this.checkBoxTextEditingForLorveVelCompatibility.Name = "checkBoxTextEditingForLorveVelCompatibility";
            this.checkBoxTextEditingForLorveVelCompatibility.UseVisualStyleBackColor = true;
            this.checkBoxTextEditingForLorveVelCompatibility.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // groupBoxRectangleAdjust
            // 
            resources.ApplyResources(this.groupBoxRectangleAdjust, "groupBoxRectangleAdjust");
            this.groupBoxRectangleAdjust.Controls.Add(this.checkBoxUseRectangleAdjust);
            this.groupBoxRectangleAdjust.Controls.Add(this.numericUpDownRectangleAdjust);
            this.groupBoxRectangleAdjust.Controls.Add(this.labelWidthUnit);
            this.groupBoxRectangleAdjust.Controls.Add(this.labelRectangleAdjust);
            this.groupBoxRectangleAdjust.Name = "groupBoxRectangleAdjust";
            this.groupBoxRectangleAdjust.TabStop = false;
            // 
            // checkBoxUseRectangleAdjust
            // 
            resources.ApplyResources(this.checkBoxUseRectangleAdjust, "checkBoxUseRectangleAdjust");
            this.checkBoxUseRectangleAdjust.Name = "checkBoxUseRectangleAdjust";
            this.checkBoxUseRectangleAdjust.UseVisualStyleBackColor = true;
            this.checkBoxUseRectangleAdjust.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // numericUpDownRectangleAdjust
            // 
            resources.ApplyResources(this.numericUpDownRectangleAdjust, "numericUpDownRectangleAdjust");
            this.numericUpDownRectangleAdjust.Name = "numericUpDownRectangleAdjust";
            this.numericUpDownRectangleAdjust.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownRectangleAdjust.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownRectangleAdjust.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownRectangleAdjust.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelWidthUnit
            // 
            resources.ApplyResources(this.labelWidthUnit, "labelWidthUnit");
            this.labelWidthUnit.Name = "labelWidthUnit";
            // 
            // labelRectangleAdjust
            // 
            resources.ApplyResources(this.labelRectangleAdjust, "labelRectangleAdjust");
            this.labelRectangleAdjust.Name = "labelRectangleAdjust";
            // 
            // PriceDetailDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxRectangleAdjust);
            this.Controls.Add(this.checkBoxTextEditingForLorveVelCompatibility);
            this.Controls.Add(this.groupBoxRelativePosition);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxPriceFormat);
            this.Controls.Add(this.groupBoxTypefaceAndFormat);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "PriceDetailDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.PriceDetailDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.PriceDetailDialog_HelpRequested);
            this.groupBoxRelativePosition.ResumeLayout(false);
            this.groupBoxRelativePosition.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRelativeValue)).EndInit();
            this.groupBoxPriceFormat.ResumeLayout(false);
            this.groupBoxPriceFormat.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownDecimalPoint)).EndInit();
            this.groupBoxTypefaceAndFormat.ResumeLayout(false);
            this.groupBoxRectangleAdjust.ResumeLayout(false);
            this.groupBoxRectangleAdjust.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRectangleAdjust)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxTypefaceAndFormat;
        private System.Windows.Forms.CheckBox checkBoxFontUnderLine;
        private System.Windows.Forms.CheckBox checkBoxFontItalic;
        private System.Windows.Forms.CheckBox checkBoxFontBold;
        private System.Windows.Forms.GroupBox groupBoxPriceFormat;
        private System.Windows.Forms.Label labelCurrencySymbol;
        private System.Windows.Forms.Label labelDigitGrouping;
        private System.Windows.Forms.ComboBox comboBoxDigitGrouping;
        private System.Windows.Forms.ComboBox comboBoxCurrencySymbol;
        private System.Windows.Forms.Label labelDecimalPoint;
        private System.Windows.Forms.NumericUpDown numericUpDownDecimalPoint;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.CheckBox checkBoxJustifyVerticalCenter;
        private System.Windows.Forms.CheckBox checkBoxJustifyBottom;
        private System.Windows.Forms.CheckBox checkBoxJustifyTop;
        private System.Windows.Forms.CheckBox checkBoxProportional;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.GroupBox groupBoxRelativePosition;
        private System.Windows.Forms.ComboBox comboBoxUnderlyingObject;
        private System.Windows.Forms.Label labelRelativeValueUnit;
        private System.Windows.Forms.NumericUpDown numericUpDownRelativeValue;
        private System.Windows.Forms.Label labelRelativeValue;
        private System.Windows.Forms.Label labelUnderlyingObject;
        private System.Windows.Forms.CheckBox checkBoxTextEditingForLorveVelCompatibility;
        private System.Windows.Forms.GroupBox groupBoxRectangleAdjust;
        private System.Windows.Forms.NumericUpDown numericUpDownRectangleAdjust;
        private System.Windows.Forms.Label labelWidthUnit;
        private System.Windows.Forms.Label labelRectangleAdjust;
        private System.Windows.Forms.CheckBox checkBoxUseRectangleAdjust;
    }
}
