/*
 * Edits the add-value settings of a date-time layout item: whether all or part of a referenced
 * value is used (with start and length), optional upper and lower input-range limits taken from a
 * fixed number or from another field, a separate printing statement, saving of input values with a
 * clear timing, and a pass-check flag. The constructor builds the controls and calls LoadProperty,
 * which copies the current object's state into them while mDataLoading is set so that the change
 * handlers ignore those programmatic updates. Each handler then writes one user change back to
 * CurrentObject and calls OnPropertyValueChanged only when the stored value actually changed.
 * Errors are shown in message boxes, and some handlers rebuild the controls from the object
 * afterwards. Escape in an edit control reloads every control from the object. FormClosing blocks
 * closing until the limit consistency checks pass.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Help;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// ÅÏÉtÉBÅ[ÉãÉhÇÃÉvÉçÉpÉeÉBÇê›íËÇ∑ÇÈÉ_ÉCÉAÉçÉOÇÃÉNÉâÉXÇÇ–ÇƒÇ∑ÇµÇ‹Ç∑
    /// </summary>
    public class AddValueFieldReferenceDialog : DetailForm {

        /// <summary>
        /// Shows validation errors raised from NumericUpDown_ValueChanged; it is given the failing
        /// control and the previously stored value along with the message.
        /// </summary>
        private NumericUpDownMessage mNumericUpDownMessage;

        /// <summary>
        /// ÇïKóvÇ≈Ç∑
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// égópited ÉäÉ\Å[ÉXÇÉNÉäÅ[ÉìÉAÉbÉvÇµÇ‹Ç∑ÅB
        /// </summary>
        /// <param name="disposing">É}ÉlÅ[ÉWÉäÉJÉuÉãÉäÉ\Å[ÉXÇ™îjä¸Ç≥ÇÍÇÈÇ»ÇÁ true ÅAîjä¸Ç≥ÇÍÇ»ÇØÇÍÇŒ false Ç≈Ç∑ÅB</param>
        protected override void Dispose(bool disposing) {
            // The designer container is released only on a managed dispose; base.Dispose then runs
            // in every case so the form's own handles are freed too.
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form ÉfÉUÉCÉi Ç≈é©ìÆê∂ê¨Ç≥ÇÍÇΩÉRÅ[Éh

        /// <summary>
        /// ÉfÉUÉCÉi ÉTÉ|Å[ÉgÇ…ïKóvÇ»ÉÅÉ\ÉbÉhÅ` Ç±ÇÃÉÅÉ\ÉbÉhÇÃì‡óeÇ
        /// ÉRÅ[Éhà⁄åªÉGÉfÉBÉ^Ç≈ïœçXÇ∑ÇÈÇÃÇÕîÔÇØÇƒÇ≠ÇæÇ≥Ç¢ÅB
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AddValueFieldReferenceDialog));
            this.groupBoxAddValueFieldReference = new System.Windows.Forms.GroupBox();
            this.numericUpDownLength = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownStart = new System.Windows.Forms.NumericUpDown();
            this.labelLength = new System.Windows.Forms.Label();
            this.labelStart = new System.Windows.Forms.Label();
            this.radioButtonPart = new System.Windows.Forms.RadioButton();
            this.radioButtonAll = new System.Windows.Forms.RadioButton();
            this.groupBoxDescription = new System.Windows.Forms.GroupBox();
            this.textBoxSeparateDescription = new System.Windows.Forms.TextBox();
            this.labelSeparateDescription = new System.Windows.Forms.Label();
            this.checkBoxAvailableSeparateDescription = new System.Windows.Forms.CheckBox();
            this.buttonClose = new System.Windows.Forms.Button();
            this.groupBoxCheckAddValueInputRange = new System.Windows.Forms.GroupBox();
            this.panelUpperLimit = new System.Windows.Forms.Panel();
            this.numericUpDownUpperLimitFixed = new System.Windows.Forms.NumericUpDown();
            this.checkBoxUpperLimitCheck = new System.Windows.Forms.CheckBox();
            this.comboBoxUpperLimitReference = new System.Windows.Forms.ComboBox();
            this.radioButtonUpperLimitReference = new System.Windows.Forms.RadioButton();
            this.radioButtonUpperLimitiFixed = new System.Windows.Forms.RadioButton();
            this.panelLowerLimit = new System.Windows.Forms.Panel();
            this.numericUpDownLowerLimitFixed = new System.Windows.Forms.NumericUpDown();
            this.checkBoxLowerLimitCheck = new System.Windows.Forms.CheckBox();
            this.comboBoxUniqueProcess = new System.Windows.Forms.ComboBox();
            this.comboBoxLowerLimitReference = new System.Windows.Forms.ComboBox();
            this.labelUniqueProcess = new System.Windows.Forms.Label();
            this.radioButtonLowerLimitReference = new System.Windows.Forms.RadioButton();
            this.radioButtonLowerLimitFixed = new System.Windows.Forms.RadioButton();
            this.groupBoxAddValueFieldReference.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStart)).BeginInit();
            this.groupBoxDescription.SuspendLayout();
            this.groupBoxCheckAddValueInputRange.SuspendLayout();
            this.panelUpperLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpperLimitFixed)).BeginInit();
            this.panelLowerLimit.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLowerLimitFixed)).BeginInit();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.checkBoxSaveInputValue = new System.Windows.Forms.CheckBox();
            this.lblClearTimingInputValue = new System.Windows.Forms.Label();
            this.comboBoxClearTimingInputValue = new System.Windows.Forms.ComboBox();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.flowLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxAddValueFieldReference
            // 
            resources.ApplyResources(this.groupBoxAddValueFieldReference, "groupBoxAddValueFieldReference");
            this.groupBoxAddValueFieldReference.Controls.Add(this.numericUpDownLength);
            this.groupBoxAddValueFieldReference.Controls.Add(this.numericUpDownStart);
            this.groupBoxAddValueFieldReference.Controls.Add(this.labelLength);
            this.groupBoxAddValueFieldReference.Controls.Add(this.labelStart);
            this.groupBoxAddValueFieldReference.Controls.Add(this.radioButtonPart);
            this.groupBoxAddValueFieldReference.Controls.Add(this.radioButtonAll);
            this.groupBoxAddValueFieldReference.Name = "groupBoxAddValueFieldReference";
            this.groupBoxAddValueFieldReference.TabStop = false;
            // 
            // numericUpDownLength
            // 
            resources.ApplyResources(this.numericUpDownLength, "numericUpDownLength");
            this.numericUpDownLength.Name = "numericUpDownLength";
            this.numericUpDownLength.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownLength.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownLength.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownLength.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // numericUpDownStart
            // 
            resources.ApplyResources(this.numericUpDownStart, "numericUpDownStart");
            this.numericUpDownStart.Name = "numericUpDownStart";
            this.numericUpDownStart.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownStart.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownStart.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownStart.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelLength
            // 
            resources.ApplyResources(this.labelLength, "labelLength");
            this.labelLength.Name = "labelLength";
            // 
            // labelStart
            // 
            resources.ApplyResources(this.labelStart, "labelStart");
            this.labelStart.Name = "labelStart";
            // 
            // radioButtonPart
            // 
            resources.ApplyResources(this.radioButtonPart, "radioButtonPart");
            this.radioButtonPart.Name = "radioButtonPart";
            this.radioButtonPart.TabStop = true;
            this.radioButtonPart.UseVisualStyleBackColor = true;
            this.radioButtonPart.Click += new System.EventHandler(this.RadioButtonReferenceType_Click);
            // 
            // radioButtonAll
            // 
            resources.ApplyResources(this.radioButtonAll, "radioButtonAll");
            this.radioButtonAll.Name = "radioButtonAll";
            this.radioButtonAll.TabStop = true;
            this.radioButtonAll.UseVisualStyleBackColor = true;
            this.radioButtonAll.Click += new System.EventHandler(this.RadioButtonReferenceType_Click);
            // 
            // groupBoxDescription
            // 
            resources.ApplyResources(this.groupBoxDescription, "groupBoxDescription");
            this.groupBoxDescription.Controls.Add(this.textBoxSeparateDescription);
            this.groupBoxDescription.Controls.Add(this.labelSeparateDescription);
            this.groupBoxDescription.Controls.Add(this.checkBoxAvailableSeparateDescription);
            this.groupBoxDescription.Name = "groupBoxDescription";
            this.groupBoxDescription.TabStop = false;
            // 
            // textBoxSeparateDescription
            // 
            resources.ApplyResources(this.textBoxSeparateDescription, "textBoxSeparateDescription");
            this.textBoxSeparateDescription.Name = "textBoxSeparateDescription";
            this.textBoxSeparateDescription.Enter += new System.EventHandler(this.TextBox_Enter);
            this.textBoxSeparateDescription.KeyDown += new System.Windows.Forms.KeyEventHandler(this.TextBox_KeyDown);
            this.textBoxSeparateDescription.Validating += new System.ComponentModel.CancelEventHandler(this.TextBox_Validating);
            // 
            // labelSeparateDescription
            // 
            resources.ApplyResources(this.labelSeparateDescription, "labelSeparateDescription");
            this.labelSeparateDescription.Name = "labelSeparateDescription";
            // 
            // checkBoxAvailableSeparateDescription
            // 
            resources.ApplyResources(this.checkBoxAvailableSeparateDescription, "checkBoxAvailableSeparateDescription");
            this.checkBoxAvailableSeparateDescription.Name = "checkBoxAvailableSeparateDescription";
            this.checkBoxAvailableSeparateDescription.UseVisualStyleBackColor = true;
            this.checkBoxAvailableSeparateDescription.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // buttonClose
            // 
            resources.ApplyResources(this.buttonClose, "buttonClose");
            this.buttonClose.Name = "buttonClose";
            this.buttonClose.UseVisualStyleBackColor = true;
            this.buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // groupBoxCheckAddValueInputRange
            // 
            resources.ApplyResources(this.groupBoxCheckAddValueInputRange, "groupBoxCheckAddValueInputRange");
            this.groupBoxCheckAddValueInputRange.Controls.Add(this.panelUpperLimit);
            this.groupBoxCheckAddValueInputRange.Controls.Add(this.panelLowerLimit);
            this.groupBoxCheckAddValueInputRange.Name = "groupBoxCheckAddValueInputRange";
            this.groupBoxCheckAddValueInputRange.TabStop = false;
            // 
            // panelUpperLimit
            // 
            resources.ApplyResources(this.panelUpperLimit, "panelUpperLimit");
            this.panelUpperLimit.Controls.Add(this.numericUpDownUpperLimitFixed);
            this.panelUpperLimit.Controls.Add(this.checkBoxUpperLimitCheck);
            this.panelUpperLimit.Controls.Add(this.comboBoxUpperLimitReference);
            this.panelUpperLimit.Controls.Add(this.radioButtonUpperLimitReference);
            this.panelUpperLimit.Controls.Add(this.radioButtonUpperLimitiFixed);
            this.panelUpperLimit.Name = "panelUpperLimit";
            // 
            // numericUpDownUpperLimitFixed
            // 
            resources.ApplyResources(this.numericUpDownUpperLimitFixed, "numericUpDownUpperLimitFixed");
            this.numericUpDownUpperLimitFixed.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownUpperLimitFixed.Name = "numericUpDownUpperLimitFixed";
            this.numericUpDownUpperLimitFixed.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownUpperLimitFixed.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownUpperLimitFixed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownUpperLimitFixed.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // checkBoxUpperLimitCheck
            // 
            resources.ApplyResources(this.checkBoxUpperLimitCheck, "checkBoxUpperLimitCheck");
            this.checkBoxUpperLimitCheck.Name = "checkBoxUpperLimitCheck";
            this.checkBoxUpperLimitCheck.UseVisualStyleBackColor = true;
            this.checkBoxUpperLimitCheck.Click += new System.EventHandler(this.CheckBoxUpperLimit_Click);
            // 
            // comboBoxUpperLimitReference
            // 
            resources.ApplyResources(this.comboBoxUpperLimitReference, "comboBoxUpperLimitReference");
            this.comboBoxUpperLimitReference.FormattingEnabled = true;
            this.comboBoxUpperLimitReference.Name = "comboBoxUpperLimitReference";
            this.comboBoxUpperLimitReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUpperLimitReference_SelectionChangeCommitted);
            // 
            // radioButtonUpperLimitReference
            // 
            resources.ApplyResources(this.radioButtonUpperLimitReference, "radioButtonUpperLimitReference");
            this.radioButtonUpperLimitReference.Name = "radioButtonUpperLimitReference";
            this.radioButtonUpperLimitReference.TabStop = true;
            this.radioButtonUpperLimitReference.UseVisualStyleBackColor = true;
            this.radioButtonUpperLimitReference.Click += new System.EventHandler(this.RadioButtonInputRangeUpperLimit_Click);
            // 
            // radioButtonUpperLimitiFixed
            // 
            resources.ApplyResources(this.radioButtonUpperLimitiFixed, "radioButtonUpperLimitiFixed");
            this.radioButtonUpperLimitiFixed.Name = "radioButtonUpperLimitiFixed";
            this.radioButtonUpperLimitiFixed.TabStop = true;
            this.radioButtonUpperLimitiFixed.UseVisualStyleBackColor = true;
            this.radioButtonUpperLimitiFixed.Click += new System.EventHandler(this.RadioButtonInputRangeUpperLimit_Click);
            // 
            // panelLowerLimit
            // 
            resources.ApplyResources(this.panelLowerLimit, "panelLowerLimit");
            this.panelLowerLimit.Controls.Add(this.numericUpDownLowerLimitFixed);
            this.panelLowerLimit.Controls.Add(this.checkBoxLowerLimitCheck);
            this.panelLowerLimit.Controls.Add(this.comboBoxUniqueProcess);
            this.panelLowerLimit.Controls.Add(this.comboBoxLowerLimitReference);
            this.panelLowerLimit.Controls.Add(this.labelUniqueProcess);
            this.panelLowerLimit.Controls.Add(this.radioButtonLowerLimitReference);
            this.panelLowerLimit.Controls.Add(this.radioButtonLowerLimitFixed);
            this.panelLowerLimit.Name = "panelLowerLimit";
            // 
            // numericUpDownLowerLimitFixed
            // 
            resources.ApplyResources(this.numericUpDownLowerLimitFixed, "numericUpDownLowerLimitFixed");
            this.numericUpDownLowerLimitFixed.Maximum = new decimal(new int[] {
            999,
            0,
            0,
            0});
            this.numericUpDownLowerLimitFixed.Name = "numericUpDownLowerLimitFixed";
            this.numericUpDownLowerLimitFixed.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownLowerLimitFixed.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownLowerLimitFixed.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownLowerLimitFixed.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // checkBoxLowerLimitCheck
            // 
            resources.ApplyResources(this.checkBoxLowerLimitCheck, "checkBoxLowerLimitCheck");
            this.checkBoxLowerLimitCheck.Name = "checkBoxLowerLimitCheck";
            this.checkBoxLowerLimitCheck.UseVisualStyleBackColor = true;
            this.checkBoxLowerLimitCheck.Click += new System.EventHandler(this.CheckBoxLowerLimit_Click);
            // 
            // comboBoxUniqueProcess
            // 
            this.comboBoxUniqueProcess.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxUniqueProcess, "comboBoxUniqueProcess");
            this.comboBoxUniqueProcess.Name = "comboBoxUniqueProcess";
            this.comboBoxUniqueProcess.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUniqueProcess_SelectionChangeCommitted);
            // 
            // comboBoxLowerLimitReference
            // 
            resources.ApplyResources(this.comboBoxLowerLimitReference, "comboBoxLowerLimitReference");
            this.comboBoxLowerLimitReference.FormattingEnabled = true;
            this.comboBoxLowerLimitReference.Name = "comboBoxLowerLimitReference";
            this.comboBoxLowerLimitReference.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLowerLimitReference_SelectionChangeCommitted);
            // 
            // labelUniqueProcess
            // 
            resources.ApplyResources(this.labelUniqueProcess, "labelUniqueProcess");
            this.labelUniqueProcess.Name = "labelUniqueProcess";
            // 
            // radioButtonLowerLimitReference
            // 
            resources.ApplyResources(this.radioButtonLowerLimitReference, "radioButtonLowerLimitReference");
            this.radioButtonLowerLimitReference.Name = "radioButtonLowerLimitReference";
            this.radioButtonLowerLimitReference.TabStop = true;
            this.radioButtonLowerLimitReference.UseVisualStyleBackColor = true;
            this.radioButtonLowerLimitReference.Click += new System.EventHandler(this.RadioButtonInputRangeLowerLimit_Click);
            // 
            // radioButtonLowerLimitFixed
            // 
            resources.ApplyResources(this.radioButtonLowerLimitFixed, "radioButtonLowerLimitFixed");
            this.radioButtonLowerLimitFixed.Name = "radioButtonLowerLimitFixed";
            this.radioButtonLowerLimitFixed.TabStop = true;
            this.radioButtonLowerLimitFixed.UseVisualStyleBackColor = true;
            this.radioButtonLowerLimitFixed.Click += new System.EventHandler(this.RadioButtonInputRangeLowerLimit_Click);
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.checkBoxSaveInputValue);
            this.flowLayoutPanel1.Controls.Add(this.lblClearTimingInputValue);
            this.flowLayoutPanel1.Controls.Add(this.comboBoxClearTimingInputValue);
            this.flowLayoutPanel1.Controls.Add(this.checkBox1);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // checkBoxSaveInputValue
            // 
            resources.ApplyResources(this.checkBoxSaveInputValue, "checkBoxSaveInputValue");
            this.flowLayoutPanel1.SetFlowBreak(this.checkBoxSaveInputValue, true);
            this.checkBoxSaveInputValue.Name = "checkBoxSaveInputValue";
            this.checkBoxSaveInputValue.UseVisualStyleBackColor = true;
            this.checkBoxSaveInputValue.Click += new System.EventHandler(this.checkBoxSaveInputValue_CheckedChanged);
            // 
            // lblClearTimingInputValue
            // 
            resources.ApplyResources(this.lblClearTimingInputValue, "lblClearTimingInputValue");
            this.lblClearTimingInputValue.Name = "lblClearTimingInputValue";
            // 
            // comboBoxClearTimingInputValue
            // 
            resources.ApplyResources(this.comboBoxClearTimingInputValue, "comboBoxClearTimingInputValue");
            this.flowLayoutPanel1.SetFlowBreak(this.comboBoxClearTimingInputValue, true);
            this.comboBoxClearTimingInputValue.FormattingEnabled = true;
            this.comboBoxClearTimingInputValue.Name = "comboBoxClearTimingInputValue";
            this.comboBoxClearTimingInputValue.SelectionChangeCommitted += new System.EventHandler(this.comboBoxClearTimingInput_SelectionChangeCommitted);
            // 
            // checkBox1
            // 
            resources.ApplyResources(this.checkBox1, "checkBox1");
            this.checkBox1.Cursor = System.Windows.Forms.Cursors.Default;
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.CheckBox1_Click);
            this.checkBox1.Click += new System.EventHandler(this.CheckBox1_Click);
            // 
            // AddValueFieldReferenceDialog
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.flowLayoutPanel1);
            this.Controls.Add(this.groupBoxCheckAddValueInputRange);
            this.Controls.Add(this.buttonClose);
            this.Controls.Add(this.groupBoxDescription);
            this.Controls.Add(this.groupBoxAddValueFieldReference);
            this.HelpButton = true;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AddValueFieldReferenceDialog";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.AddValueFieldReferenceDialog_HelpButtonClicked);
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.AddValueFieldReferenceDialog_FormClosing);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.AddValueFieldReferenceDialog_HelpRequested);
            this.groupBoxAddValueFieldReference.ResumeLayout(false);
            this.groupBoxAddValueFieldReference.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLength)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownStart)).EndInit();
            this.groupBoxDescription.ResumeLayout(false);
            this.groupBoxDescription.PerformLayout();
            this.groupBoxCheckAddValueInputRange.ResumeLayout(false);
            this.panelUpperLimit.ResumeLayout(false);
            this.panelUpperLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownUpperLimitFixed)).EndInit();
            this.panelLowerLimit.ResumeLayout(false);
            this.panelLowerLimit.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLowerLimitFixed)).EndInit();
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        /// <summary>
        /// Range-of-reference group: the All/Part radio pair plus the start and length spinners,
        /// which LoadProperty bounds from the date-time item.
        /// </summary>
        private GroupBox groupBoxAddValueFieldReference;
        private NumericUpDown numericUpDownLength;
        private NumericUpDown numericUpDownStart;
        private Label labelLength;
        private Label labelStart;
        /// <summary>
        /// Both this and radioButtonAll share RadioButtonReferenceType_Click, which reads whichever
        /// is checked after the click.
        /// </summary>
        private RadioButton radioButtonPart;
        private RadioButton radioButtonAll;
        private GroupBox groupBoxDescription;
        /// <summary>
        /// Writes AllowSeparatelyPrinting through CheckBox_Click; textBoxSeparateDescription holds
        /// the matching statement text.
        /// </summary>
        private CheckBox checkBoxAvailableSeparateDescription;
        private Label labelSeparateDescription;
        private TextBox textBoxSeparateDescription;
        private Button buttonClose;
        /// <summary>
        /// Holds the upper and lower limit panels; each panel has an enabling check box, a
        /// Fixed/Reference radio pair, a fixed-value spinner and a reference-field combo.
        /// </summary>
        private GroupBox groupBoxCheckAddValueInputRange;
        private Label labelUniqueProcess;
        private RadioButton radioButtonLowerLimitReference;
        private RadioButton radioButtonLowerLimitFixed;
        private CheckBox checkBoxLowerLimitCheck;
        private RadioButton radioButtonUpperLimitReference;
        private RadioButton radioButtonUpperLimitiFixed;
        private CheckBox checkBoxUpperLimitCheck;
        /// <summary>
        /// Only meaningful for the lower limit in Reference mode; index 0 stands for None and index
        /// 1 for OneThirdRoundUp, both when loading and when saving.
        /// </summary>
        private ComboBox comboBoxUniqueProcess;
        private ComboBox comboBoxLowerLimitReference;
        private ComboBox comboBoxUpperLimitReference;
        private Panel panelUpperLimit;
        private Panel panelLowerLimit;
        /// <summary>
        /// Designer maximum is 999; setUpperLimitCheck narrows it to AddValueMax after setting the
        /// value.
        /// </summary>
        private NumericUpDown numericUpDownUpperLimitFixed;
        private NumericUpDown numericUpDownLowerLimitFixed;
        private FlowLayoutPanel flowLayoutPanel1;
        /// <summary>
        /// Save-input controls are made visible only when the item takes add-value input and the
        /// format allows saving input values.
        /// </summary>
        private CheckBox checkBoxSaveInputValue;
        private Label lblClearTimingInputValue;
        private ComboBox comboBoxClearTimingInputValue;
        /// <summary>
        /// Pass-check flag, stored on the item's SetPassCheckValue.
        /// </summary>
        private CheckBox checkBox1;
        /// <summary>
        /// True while LoadProperty pushes object state into controls; every change handler that
        /// writes back returns early while it is set, so loading never causes writes or change
        /// notifications.
        /// </summary>
        private bool mDataLoading;

        /// <summary>
        /// The item and the change notifier go to DetailForm, which supplies CurrentObject and
        /// OnPropertyValueChanged used throughout this class.
        /// </summary>
        public AddValueFieldReferenceDialog(LayoutItemDateTime dateTime, INotifyPropertyValueChanged notify)
            : base(dateTime, notify)
        {
            InitializeComponent();
            // Created after InitializeComponent, so it exists before any spinner event can reach
            // NumericUpDown_ValueChanged.
            this.mNumericUpDownMessage = new NumericUpDownMessage();
            // Taking the designer-sized form as the minimum stops the user shrinking the dialog
            // below its laid-out size.
            this.MinimumSize = this.Size;

            // Controls are filled only after they exist, so this call must stay after
            // InitializeComponent.
            this.LoadProperty();
        }

        /// <summary>
        /// Copies the current object's state into every control; also called by Escape handlers and
        /// after failed edits to discard what is on screen.
        /// </summary>
        public override void LoadProperty() {
            // Set first and cleared in the finally block, so even a failing load leaves the
            // handlers active again.
            this.mDataLoading = true;

            try {
                // The same object is read as two types: the date-time view drives most controls,
                // while the field view supplies the project format flags and the save-input and
                // pass-check values.
                LayoutItemField field = this.CurrentObject as LayoutItemField;
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null != dateTime) {
                    bool enabled = dateTime.IsEnabledAddValueReferenceType;
                    DateTimeAddValueReferenceTypes type = dateTime.AddValueReferenceType;

                    this.radioButtonAll.Enabled = enabled;
                    this.radioButtonAll.Checked = (DateTimeAddValueReferenceTypes.All == type);
                    this.radioButtonPart.Enabled = enabled;
                    this.radioButtonPart.Checked = (DateTimeAddValueReferenceTypes.Part == type);

                    this.numericUpDownStart.Enabled = dateTime.IsEnabledAddValueReferenceStart;
                    // The value shown in the dialog comes from the GUI-facing property, not the
                    // raw one, and is written back the same way in ValidateNumericUpDown.
                    decimal start = dateTime.AddValueReferenceStartForGui;
                    // NumericUpDown throws if Value lies outside Minimum..Maximum, so the bounds
                    // are widened to include the stored value before it is assigned. Example:
                    // minimum 1 and stored 0 give Minimum 0, and the spinner shows 0 without an
                    // exception.
                    this.numericUpDownStart.Minimum = Math.Min(dateTime.AddValueReferenceStartMin, start);
                    this.numericUpDownStart.Maximum = Math.Max(dateTime.AddValueReferenceStartMax, start);
                    // Assigned only after both bounds are set, which is what keeps the assignment
                    // in range.
                    this.numericUpDownStart.Value = start;

                    this.numericUpDownLength.Enabled = dateTime.IsEnabledAddValueReferenceLength;
                    decimal length = dateTime.AddValueReferenceLengthForGui;
                    // Same widening as for start, so an out-of-range stored length still displays.
                    this.numericUpDownLength.Minimum = Math.Min(dateTime.AddValueReferenceLengthMin, length);
                    this.numericUpDownLength.Maximum = Math.Max(dateTime.AddValueReferenceLengthMax, length);
                    this.numericUpDownLength.Value = length;
                    // A failure while setting up the upper limit is caught and its message
                    // dropped, so the lower limit and the remaining controls are still loaded.
                    try {
                        this.setUpperLimitCheck(dateTime);
                    } catch (Exception exception) {
                        string message = exception.Message;
                    }
                    try {
                        // Caught separately from the upper limit so that one failing panel does
                        // not stop the other.
                        this.setLowerLimitCheck(dateTime);
                    } catch (Exception exception) {
                        string message = exception.Message;
                    }

                    // Enabled and Checked states come from separate properties, so the box can
                    // show a stored value while being locked.
                    this.checkBoxAvailableSeparateDescription.Enabled = dateTime.IsEnabledAllowSeparatelyPrinting;
                    this.checkBoxAvailableSeparateDescription.Checked = dateTime.AllowSeparatelyPrinting;
                    this.textBoxSeparateDescription.Enabled = dateTime.IsEnabledSeparatelyPrintingStatement;
                    this.textBoxSeparateDescription.Text = dateTime.SeparatelyPrintingStatement;

                    // Both conditions must hold for the save-input row to appear; otherwise those
                    // controls keep their designer visibility and are disabled.
                    if (dateTime.InputAddValue && field.ProjectFinder.InputDeviceInfo.FormatInfo.EnableSaveInputValue) {
                        this.checkBoxSaveInputValue.Visible = true;
                        this.lblClearTimingInputValue.Visible = true;
                        this.comboBoxClearTimingInputValue.Visible = true;
                        // The clear-timing combo is editable only while saving of input values is
                        // switched on.
                        this.comboBoxClearTimingInputValue.Enabled = field.SaveInputValue;
                        this.checkBoxSaveInputValue.Checked = field.SaveInputValue;
                        // Fills the combo with the ClearTimingInput choices and selects the stored
                        // one; the items are enum values, which
                        // comboBoxClearTimingInput_SelectionChangeCommitted depends on.
                        ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxClearTimingInputValue, field, "ClearTimingInput", this.Site, field.ClearTimingInput, false);
                    }
                    else {
                        this.checkBoxSaveInputValue.Enabled = false;
                        this.lblClearTimingInputValue.Enabled = false;
                        this.comboBoxClearTimingInputValue.Enabled = false;
                    }
                }

                // Pass-check is available only when the format allows it and the item either takes
                // add-value input or may be printed separately.
                this.checkBox1.Enabled = field.ProjectFinder.InputDeviceInfo.FormatInfo.EnableCheckPass && (dateTime.InputAddValue || dateTime.AllowSeparatelyPrinting);
                // Shown checked only when the box is also enabled, so a stored flag on an
                // unavailable option appears unchecked.
                this.checkBox1.Checked = field.SetPassCheckValue && this.checkBox1.Enabled;
            } finally {
                this.mDataLoading = false;
            }
        }

        #region buttonClose
        /// <summary>
        /// Closing goes through FormClosing, which may cancel it if the limit checks fail; any
        /// exception from Close is shown instead of propagating.
        /// </summary>
        private void buttonClose_Click(object sender, EventArgs e) {
            try {
                this.Close();
            } catch (Exception ex) {
                MessageBox.Show(ex.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region AddValueFieldReferenceDialog_FormClosing
        /// <summary>
        /// Runs before the dialog closes by any route, including the title-bar close.
        /// </summary>
        private void AddValueFieldReferenceDialog_FormClosing(object sender, FormClosingEventArgs e) {
            LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
            // Objects other than date-time items have no limits to check and close freely.
            if (null == dateTime) return;

            try {
                // The check signals failure by throwing, and its message is what the user sees.
                this.checkAddValueUpperLowerLimitConsistencyCheck(dateTime);
            } catch (Exception exception) {
                // Cancelling keeps the dialog open so the user can correct the limits before
                // leaving.
                e.Cancel = true;
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }
        }

        /// <summary>
        /// â¡éZíl legacy check add value upper lower limit consistency check.
        /// </summary>
        private void checkAddValueUpperLowerLimitConsistencyCheck(LayoutItemDateTime dateTime) {
            // Three checks run in a fixed order and the first that fails throws an
            // ArgumentException carrying a localized message; the consistency check comes first,
            // so a mismatched pair is reported before either limit's range.
            bool isError = false;
            bool isUpperOver = false;
            isError = dateTime.checkAddValueUpperLowerLimitConsistencyCheck();
            if (isError) {
                // The format has no arguments here; it is only run through string.Format for
                // consistency with the messages below.
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Language.ErrorMessage.AddValueChangeRangeConsistencyError);
                throw new System.ArgumentException(message);
            }
            isUpperOver = dateTime.checkAddValueUpperLimitOverRangeCheck();
            if (isUpperOver) {
                // The message is filled with the item's AddValueMax so the user sees the allowed
                // maximum.
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Language.ErrorMessage.AddValueChangeRangeUpperLimitOutside, dateTime.AddValueMax);
                throw new System.ArgumentException(message);
            }
            isUpperOver = dateTime.checkAddValueLowerLimitOverRangeCheck();
            if (isUpperOver) {
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, Language.ErrorMessage.AddValueChangeRangeLowerLimitOutside, dateTime.AddValueMax);
                throw new System.ArgumentException(message);
            }
        }
        #endregion

        #region radioButtonReferenceType
        /// <summary>
        /// Handles Click rather than CheckedChanged, so one user click produces one write; the
        /// checked state is read after the radio group has switched.
        /// </summary>
        private void RadioButtonReferenceType_Click(object sender, EventArgs e) {
            if (this.mDataLoading) return;

            try {
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;

                // If neither radio is checked the type is left alone, but a change notification is
                // still raised below.
                if (this.radioButtonAll.Checked) {
                    dateTime.AddValueReferenceType = DateTimeAddValueReferenceTypes.All;
                } else if (this.radioButtonPart.Checked) {
                    dateTime.AddValueReferenceType = DateTimeAddValueReferenceTypes.Part;
                }

                this.OnPropertyValueChanged();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region radioButtonUpperLimit_Click
        /// <summary>
        /// â¡éZãÊï™ägí£égópÉ`ÉFÉbÉNないの上限値ラジオボタンのイベント
        /// </summary>
        private void RadioButtonInputRangeUpperLimit_Click(object sender, EventArgs e) {
            // Only the limit type is stored here; the stored limit value itself is recalculated
            // when a spinner next validates through setUpperLimitValue.
            if (this.mDataLoading) return;

            try {
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;

                // The fixed radio is tested first, so when both were somehow checked Fixed wins.
                if (this.radioButtonUpperLimitiFixed.Checked) {
                    dateTime.AddValueInputRangeUpperLimitType = DateTimeAddValueInputRangeTypes.Fixed;
                } else if (this.radioButtonUpperLimitReference.Checked) {
                    dateTime.AddValueInputRangeUpperLimitType = DateTimeAddValueInputRangeTypes.Reference;
                }

                this.OnPropertyValueChanged();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region radioButtonLowerLimit_Click
        /// <summary>
        /// â¡éZ痒メgópÉ`ÉFÉbÉNないの下限値ラジオボタンのイベント
        /// </summary>
        private void RadioButtonInputRangeLowerLimit_Click(object sender, EventArgs e) {
            // Same pattern as the upper-limit handler, writing AddValueInputRangeLowerLimitType.
            if (this.mDataLoading) return;

            try {
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;

                if (this.radioButtonLowerLimitFixed.Checked) {
                    dateTime.AddValueInputRangeLowerLimitType = DateTimeAddValueInputRangeTypes.Fixed;
                } else if (this.radioButtonLowerLimitReference.Checked) {
                    dateTime.AddValueInputRangeLowerLimitType = DateTimeAddValueInputRangeTypes.Reference;
                }

                this.OnPropertyValueChanged();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region checkBoxUpperLimitCheck_Click
        /// <summary>
        /// â¡éZ痒メgópÉ`ÉFÉbÉNないの上限値チェックボックスのイベント
        /// </summary>
        private void CheckBoxUpperLimit_Click(object sender, EventArgs e) {
            // Turns the upper-limit check on or off on the item.
            if (this.mDataLoading) return;

            try {
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;
                // The sender test keeps the write tied to this one check box even though the
                // handler signature is shared.
                if (sender == this.checkBoxUpperLimitCheck) {
                    dateTime.AddValueInputRangeUpperLimit = this.checkBoxUpperLimitCheck.Checked;
                }

                this.OnPropertyValueChanged();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region checkBoxLowerLimitCheck_Click
        /// <summary>
        /// â¡éZ痒メgópÉ`ÉFÉbÉNないの下限値チェックボックスのイベント
        /// </summary>
        private void CheckBoxLowerLimit_Click(object sender, EventArgs e) {
            // Turns the lower-limit check on or off on the item.
            if (this.mDataLoading) return;

            try {
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;
                if (sender == this.checkBoxLowerLimitCheck) {
                    dateTime.AddValueInputRangeLowerLimit = this.checkBoxLowerLimitCheck.Checked;
                }

                this.OnPropertyValueChanged();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region NumericUpDown_Enter
        /// <summary>
        /// NumericUpDownControl Entry event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_Enter(object sender, EventArgs e) {
            // Selecting all of the text on entry lets typed digits replace the old number instead
            // of being inserted into it.
            try {
                NumericUpDown updown = sender as NumericUpDown;
                if (null != updown) {
                    updown.Select(0, updown.Text.Length);
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region NumericUpDown_KeyDown
        /// <summary>
        /// NumericUpDownControl KeyDown event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e) {
            // Escape discards pending edits by reloading every control from the object, not just
            // the sender, then puts focus back on the spinner.
            try {
                Keys key = e.KeyData;
                if (key == Keys.Escape) {
                    this.LoadProperty();
                    ((NumericUpDown)sender).Select();
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region NumericUpDown_ValueChanged
        /// <summary>
        /// NumericUpDownControl ValueChanged event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_ValueChanged(object sender, EventArgs e) {
            // Spinner value changes are applied to the item at once; the loading guard stops
            // LoadProperty's own Value assignments from being written back.
            if (this.mDataLoading) return;

            NumericUpDown updown = sender as NumericUpDown;
            if (updown == null) return;
            // Hidden spinners are not validated, so controls that are not in use cannot raise
            // errors.
            if (!updown.Visible) return;

            // Stays 0 if the current object is not a date-time item; otherwise
            // ValidateNumericUpDown fills it with the stored value before writing.
            decimal oldValue = 0;

            try {
                // The library's message output is switched off during validation and restored in
                // the finally block, so only the message below is shown for a failure.
                DalleTro.MessageUtility.Enabled = false;
                // Because oldValue is an out parameter, it is written straight into the local
                // variable, so it already holds the prior stored value even when the later
                // property write throws.
                this.ValidateNumericUpDown(updown, out oldValue);
            } catch (Exception exception) {
                // Reports the failure without blocking focus; the spinner and the stored value
                // from before the edit are passed with the message.
                this.mNumericUpDownMessage.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Exclamation, updown, oldValue);
                return;
            } finally {
                DalleTro.MessageUtility.Enabled = true;
            }
        }
        #endregion

        #region NumericUpDown_Validating
        /// <summary>
        /// NumericUpDownControl Validating event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void NumericUpDown_Validating(object sender, CancelEventArgs e) {
            // Runs the same validation as ValueChanged when focus leaves a spinner; for start and
            // length the stored value usually already matches, so no second notification is
            // raised.
            if (this.mDataLoading) return;

            if (!(sender is NumericUpDown)) return;

            NumericUpDown updown = (NumericUpDown)sender;
            if (!updown.Visible) return;

            decimal oldValue = 0;

            try {
                this.ValidateNumericUpDown(updown, out oldValue);
            } catch (Exception exception) {
                // Cancelling the Validating event keeps focus on the spinner until the value is
                // accepted or reset.
                e.Cancel = true;

                DialogResult dr = MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                // OK leaves the rejected number for the user to correct; Cancel puts back the
                // value stored before the edit, which raises ValueChanged and validates that value
                // again.
                if (dr == DialogResult.Cancel) {
                    updown.Value = oldValue;
                }
                updown.Select();

                return;
            }
        }
        #endregion

        #region checkBox_Click
        /// <summary>
        /// CheckBox Click event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CheckBox_Click(object sender, EventArgs e) {
            // Only the separate-printing check box is stored here; any other sender still triggers
            // a change notification.
            if (this.mDataLoading) return;

            try {
                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;
                if (sender == this.checkBoxAvailableSeparateDescription) {
                    dateTime.AllowSeparatelyPrinting = this.checkBoxAvailableSeparateDescription.Checked;
                }

                this.OnPropertyValueChanged();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region TextBox_Enter
        /// <summary>
        /// TextBoxControl Enter
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Enter(object sender, EventArgs e) {
            // Selecting all of the text on entry lets the user overtype the whole statement.
            try {
                TextBox textBox = sender as TextBox;
                if (null != textBox) {
                    textBox.SelectAll();
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region TextBox_KeyDown
        /// <summary>
        /// TextBoxControl KeyDown event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_KeyDown(object sender, KeyEventArgs e) {
            // Enter commits the text immediately by running the validation handler with a fresh
            // argument object, whose Cancel result is not used; Escape reloads all controls and
            // reselects the restored text.
            try {
                TextBox textBox = sender as TextBox;
                Keys key = e.KeyData;

                if (key == Keys.Return) {
                    this.TextBox_Validating(sender, new CancelEventArgs());
                } else if (key == Keys.Escape) {
                    this.LoadProperty();
                    textBox.Select();
                    textBox.SelectAll();
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region TextBox_Validating
        /// <summary>
        /// TextBoxControl Validating event
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void TextBox_Validating(object sender, CancelEventArgs e) {
            // Writes the separate-printing statement to the item and keeps the box in step with
            // what the item actually stored.
            if (this.mDataLoading) return;

            try {
                // All three values start empty, so a sender other than textBoxSeparateDescription
                // leaves them equal and nothing is written or notified.
                string oldValue = string.Empty;
                string newValue = string.Empty;
                string resultValue = string.Empty;

                // Hidden text boxes are not validated.
                if (!((Control)sender).Visible) return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                TextBox textBox = sender as TextBox;

                if (null != dateTime) {
                    try {
                        if (sender == this.textBoxSeparateDescription) {
                            newValue = this.textBoxSeparateDescription.Text;
                            oldValue = dateTime.SeparatelyPrintingStatement;
                            // The setter may store something different from what was typed, so the
                            // stored value is read back into resultValue.
                            dateTime.SeparatelyPrintingStatement = newValue;
                            resultValue = dateTime.SeparatelyPrintingStatement;
                        }
                        // Notification depends only on whether the stored value changed, not on
                        // what was typed.
                        if (oldValue != resultValue) {
                            this.OnPropertyValueChanged();
                        }

                        // When the item stored something other than the typed text, focus stays in
                        // the box and the stored text is shown selected, so the user sees the
                        // adjusted value.
                        if (newValue != resultValue) {
                            e.Cancel = true;
                            textBox.Text = resultValue;
                            textBox.SelectAll();
                        }
                    } catch (Exception exception) {
                        // A rejected statement keeps focus in the box; OK leaves the typed text
                        // for correction, while Cancel restores the text that was stored before.
                        e.Cancel = true;

                        DialogResult dr = MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
                        if (dr == DialogResult.Cancel) {
                            textBox.Text = oldValue;
                        }
                        textBox.SelectAll();

                        return;
                    }
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }
        #endregion

        #region AddValueFieldReferenceDialog_HelpButtonClicked
        /// <summary>
        ///  Help
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void AddValueFieldReferenceDialog_HelpButtonClicked(object sender, CancelEventArgs e) {
            // Cancelling the help-button event stops the default click-for-help mode and opens the
            // help topic directly.
            try {
                e.Cancel = true;
                this.ShowHelp();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion

        #region AddValueFieldReferenceDialog_HelpRequested
        private void AddValueFieldReferenceDialog_HelpRequested(object sender, HelpEventArgs hlpevent) {
            try {
                // Marking the request handled stops it from also reaching parent controls.
                hlpevent.Handled = true;
                this.ShowHelp();
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
        #endregion
        #region ValidateNumericUpDown
        /// <summary>
        /// Writes one spinner's value to the item and notifies when the stored value changed;
        /// oldValue reports the value before the write to the caller.
        /// </summary>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue) {
            oldValue = 0;
            LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
            if (null == dateTime) return;

            // Start and length store the spinner value with its fractional part cut off by the int
            // cast.
            decimal newValue = sender.Value;
            if (sender == this.numericUpDownStart) {
                oldValue = dateTime.AddValueReferenceStartForGui;
                dateTime.AddValueReferenceStartForGui = (int)newValue;
            } else if (sender == this.numericUpDownLength) {
                oldValue = dateTime.AddValueReferenceLengthForGui;
                dateTime.AddValueReferenceLengthForGui = (int)newValue;
            } else if (sender == this.numericUpDownUpperLimitFixed) {
                oldValue = dateTime.AddValueInputRangeUpperLimitValue;
                // The limit is not taken from sender.Value directly: setUpperLimitValue picks the
                // fixed spinner or the reference field according to the stored limit type, and the
                // result is read back for the comparison.
                this.setUpperLimitValue(dateTime);
                newValue = dateTime.AddValueInputRangeUpperLimitValue;
            } else if (sender == this.numericUpDownLowerLimitFixed) {
                oldValue = dateTime.AddValueInputRangeLowerLimitValue;
                // Same as the upper limit, but setLowerLimitValue may also round the referenced
                // value.
                this.setLowerLimitValue(dateTime);
                newValue = dateTime.AddValueInputRangeLowerLimitValue;
            }

            // Comparing against the stored result means a change that the item rejected or kept
            // the same produces no notification.
            if (oldValue != newValue) {
                this.OnPropertyValueChanged();
            }
        }
        #endregion

        #region TextBox_KeyPress
        /// <summary>
        /// Allows only the digits 0 to 9 and backspace (character 8); any other key is marked
        /// handled so it is not entered.
        /// </summary>
        private void TextBox_KeyPress(object sender, KeyPressEventArgs e) {
            if ((e.KeyChar < '0' || '9' < e.KeyChar) && e.KeyChar != (char)8) {
                e.Handled = true;
            }
        }
        #endregion

        #region comboBoxUpperLimitReference_SelectionChangeCommitted
        /// <summary>
        /// SelectionChangeCommitted is raised only by user selection, not when LoadProperty fills
        /// the combo.
        /// </summary>
        private void comboBoxUpperLimitReference_SelectionChangeCommitted(object sender, EventArgs e) {
            try {
                if (this.mDataLoading) return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) {
                    // Without a date-time item the controls are rebuilt from the current object.
                    this.LoadProperty();
                    return;
                }
                // A selected item that is not a string yields null and also leads to a reload.
                string selectedValue = (sender as ComboBox)?.SelectedItem as string;
                if (null == sender || null == dateTime || null == selectedValue) {
                    this.LoadProperty();
                    return;
                }

                // The new name is compared with what the item actually stored, so a rejected or
                // identical name raises no notification.
                string oldValue = dateTime.AddValueUpperLimitReferenceFieldName;
                dateTime.AddValueUpperLimitReferenceFieldName = selectedValue;
                if (dateTime.AddValueUpperLimitReferenceFieldName != oldValue) {
                    this.OnPropertyValueChanged();
                }

            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // After a failed write the controls are reloaded so they again show what the item
                // holds.
                this.LoadProperty();
            }
        }
        #endregion

        #region comboBoxLowerLimitReference_SelectionChangeCommitted
        /// <summary>
        /// Same as the upper-limit reference combo, but a missing date-time item simply returns
        /// without reloading.
        /// </summary>
        private void comboBoxLowerLimitReference_SelectionChangeCommitted(object sender, EventArgs e) {
            try {
                if (this.mDataLoading) return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;

                string selectedValue = (sender as ComboBox)?.SelectedItem as string;
                if (null == sender || null == dateTime || null == selectedValue) {
                    this.LoadProperty();
                    return;
                }

                string oldValue = dateTime.AddValueLowerLimitReferenceFieldName;
                dateTime.AddValueLowerLimitReferenceFieldName = selectedValue;
                if (dateTime.AddValueLowerLimitReferenceFieldName != oldValue) {
                    this.OnPropertyValueChanged();
                }

            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.LoadProperty();
            }
        }
        #endregion

        #region comboBoxUniqueProcess_SelectionChangeCommitted
        /// <summary>
        /// Maps the combo index to the unique-process setting of the lower limit.
        /// </summary>
        private void comboBoxUniqueProcess_SelectionChangeCommitted(object sender, EventArgs e) {
            try {
                if (this.mDataLoading) return;

                LayoutItemDateTime dateTime = this.CurrentObject as LayoutItemDateTime;
                if (null == dateTime) return;

                // Reads -1 when the sender is not a combo; that case is then handled by the reload
                // below.
                int selectedIndex = (sender as ComboBox)?.SelectedIndex ?? -1;
                if (!(sender is ComboBox) || null == dateTime) {
                    this.LoadProperty();
                    return;
                }

                // The stored setting is turned into the index the combo would show, using the same
                // mapping as setLowerLimitCheck: OneThirdRoundUp is 1, anything else 0.
                int oldIndex = 0;
                if (dateTime.AddValueInputRangeUniqueProcessTypes == DateTimeAddValueInputRangeUniqueProcessTypes.OneThirdRoundUp) {
                    oldIndex = 1;
                }

                // Index 0 stores None; every other index stores OneThirdRoundUp.
                if (selectedIndex == 0) {
                    dateTime.AddValueInputRangeUniqueProcessTypes = DateTimeAddValueInputRangeUniqueProcessTypes.None;
                } else {
                    dateTime.AddValueInputRangeUniqueProcessTypes = DateTimeAddValueInputRangeUniqueProcessTypes.OneThirdRoundUp;
                }
                // Notifies only when the chosen index differs from the one the stored setting
                // corresponds to.
                if (selectedIndex != oldIndex) {
                    this.OnPropertyValueChanged();
                }

            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.LoadProperty();
            }
        }
        #endregion

        #region setUpperLimitValue
        /// <summary>
        /// â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå
        ///  â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägándÇµÇ»Ç¢Ç∆Ç´ÉuÉâÉìÉNÇ…Ç∑ÇÈÅiCMP-0009Åj
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private void setUpperLimitValue(LayoutItemDateTime dateTime) {
            // Recomputes the stored upper limit from its source; a limit type that is neither
            // Fixed nor Reference leaves it untouched.
            if (null == dateTime) return;
            if (dateTime.AddValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Fixed) {
                // In Fixed mode the spinner value, with its fractional part cut off, becomes the
                // limit.
                dateTime.AddValueInputRangeUpperLimitValue = (int)this.numericUpDownUpperLimitFixed.Value;
                return;
            }
            if (DateTimeAddValueInputRangeTypes.Reference == dateTime.AddValueInputRangeUpperLimitType) {
                // â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(Start)
                LayoutItemField referenceItem = dateTime.AddValueUpperLimitReferenceField;
                // A referenced field with text is parsed as an integer; non-numeric text throws a
                // FormatException, which reaches the spinner handlers and is shown as a validation
                // error.
                if (referenceItem != null && !string.IsNullOrEmpty(referenceItem.Text)) {
                    // Example: a referenced field holding "12" sets the upper limit to 12.
                    dateTime.AddValueInputRangeUpperLimitValue = int.Parse(referenceItem.Text);
                    return;
                } else{
                    //218 â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(end)
                    //â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägándÇµÇ»Ç¢Ç∆Ç´ÉuÉâÉìÉNÇ…Ç∑ÇÈÅiCMP-0009Åj
                    dateTime.AddValueInputRangeUpperLimitValue = dateTime.AddValueMax;
                    // With no referenced field, or an empty one, the limit falls back to
                    // AddValueMax.
                    return;
                }
            }
        }
        #endregion

        #region setLowerLimitValue
        /// <summary>
        /// â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå
        /// â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägándÇµÇ»Ç¢Ç∆Ç´ÉuÉâÉìÉNÇ…Ç∑ÇÈÅiCMP-0009Åj
        /// </summary>
        /// <param name="dateTime">The date time.</param>
        private void setLowerLimitValue(LayoutItemDateTime dateTime) {
            // Recomputes the stored lower limit; unlike the upper limit, a referenced value can be
            // rounded according to the unique-process setting and the add interval.
            if (null == dateTime) return;
            if (dateTime.AddValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Fixed) {
                // In Fixed mode the spinner value, with its fractional part cut off, becomes the
                // limit.
                dateTime.AddValueInputRangeLowerLimitValue = (int)this.numericUpDownLowerLimitFixed.Value;
                return;
            }
            if (DateTimeAddValueInputRangeTypes.Reference == dateTime.AddValueInputRangeLowerLimitType) {
                // â¡éZ痒メAÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(Start)
                LayoutItemField referenceItem = dateTime.AddValueLowerLimitReferenceField;
                // Missing or empty reference text falls back to AddValueMin in the else branch
                // below.
                if (referenceItem != null && !string.IsNullOrEmpty(referenceItem.Text)) {
                    if (dateTime.AddValueInputRangeUniqueProcessTypes == DateTimeAddValueInputRangeUniqueProcessTypes.None) {
                       // With no unique processing the referenced number is used as is; int.Parse
                       // throws on non-numeric text.
                       dateTime.AddValueInputRangeLowerLimitValue = int.Parse(referenceItem.Text);
                    } else if (dateTime.AddValueInputRangeUniqueProcessTypes == DateTimeAddValueInputRangeUniqueProcessTypes.OneThirdRoundUp) {
                        int tempValue = 0;
                        // For day steps the referenced count is turned into a rounded-up
                        // step count, then lowered by one. Example: text "7" gives 7 + 1 = 8, 8 /
                        // 3 = 2 remainder 2, so 3, minus 1 gives a lower limit of 2.
                        if (dateTime.AddInterval == DateTimeAddIntervalTypes.Day) {
                            // The +1 shifts the count before the rounded-up division by three.
                            int value = int.Parse(referenceItem.Text) + 1;
                            tempValue = value / 3;
                            int remainder = value % 3;
                            if (remainder != 0) {
                                tempValue = tempValue + 1;
                            }
                            tempValue = tempValue - 1;
                        } else if (dateTime.AddInterval == DateTimeAddIntervalTypes.OrdinalDay) {
                            // For ordinal days the referenced number is divided by three and
                            // rounded up with no shift. Example: "7" gives 7 / 3 = 2 remainder 1,
                            // so 3; "6" gives 2 remainder 0, so 2.
                            int value = int.Parse(referenceItem.Text);
                            tempValue = value / 3;
                            int remainder = value % 3;
                            if (remainder != 0) {
                                tempValue = tempValue + 1;
                            }
                        } else {
                            // For other intervals the rounding does not apply and the referenced
                            // number is used unchanged.
                            tempValue = int.Parse(referenceItem.Text);
                        }
                        dateTime.AddValueInputRangeLowerLimitValue = tempValue;
                    } else {
                        // A unique-process setting other than None or OneThirdRoundUp falls back
                        // to AddValueMin.
                        dateTime.AddValueInputRangeLowerLimitValue = dateTime.AddValueMin;
                        return;
                    }
                    return;
                } else {
                    //218 â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(end)
                    //â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägándÇµÇ»Ç¢Ç∆Ç´ÉuÉâÉìÉNÇ…Ç∑ÇÈÅiCMP-0009Åj
                    dateTime.AddValueInputRangeLowerLimitValue = dateTime.AddValueMin;
                    return;
                }
            }
        }
        #endregion
        /// <summary>
        /// â¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…Ç≥ÇÜåÎí¥
        /// â¡éZãÊï™⁄ÈÈか≈ñ˚ÇΩÇ≥ÇÍÇÈçÄñ⁄√@í«â¡
        /// å≈íË âÊñ  ÇÃÅuÉ`ÉFÉbÉNÅvÉ{ÉbÉNÉXÇÕÅAâÊñ Ç…ç⁄êAÇ≥ÇÍÇƒÇ¢ÇΩÇÁÅAÅ`
        /// </summary>
        /// <param name="dateTime"></param>
        private void setUpperLimitCheck(LayoutItemDateTime dateTime) {
            //â¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ÇµÇ»Ç¢À·äO
            //å≈íË âÊñ  ÇÃÅuÉ`ÉFÉbÉNÅvÉ{ÉbÉNÉXÇÕÅAâÊñ Ç…ç⁄êAÇ≥ÇÍÇƒÇ¢ÇΩÇÁÅAÅ`
            InputDeviceDateTimeItemInfo info = dateTime.DeviceInfo.InputDeviceInfo.DateTimeItemInfo;
            // The upper-limit check is offered only when the device supports input-range checks
            // and the item both allows adding and takes add-value input.
            bool addValueUpperLimitEnabled = info.IsAvailableAdditionalValueInputRangeCheck && dateTime.AllowToAdd && dateTime.InputAddValue;
            this.checkBoxUpperLimitCheck.Enabled = addValueUpperLimitEnabled;

            #region â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(Start)
            DateTimeAddValueInputRangeTypes addValueInputRangeUpperLimitType = dateTime.AddValueInputRangeUpperLimitType;
            // When offered, the radios follow the limit check box, and only the spinner or combo
            // that matches the stored type is enabled, and only while the check is on.
            if (addValueUpperLimitEnabled) {
                this.checkBoxUpperLimitCheck.Checked = dateTime.AddValueInputRangeUpperLimit;
                this.radioButtonUpperLimitiFixed.Enabled = dateTime.AddValueInputRangeUpperLimit;
                this.radioButtonUpperLimitiFixed.Checked = (DateTimeAddValueInputRangeTypes.Fixed == addValueInputRangeUpperLimitType);
                this.radioButtonUpperLimitReference.Enabled = dateTime.AddValueInputRangeUpperLimit;
                this.radioButtonUpperLimitReference.Checked = (DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeUpperLimitType);
                this.numericUpDownUpperLimitFixed.Enabled = addValueInputRangeUpperLimitType == DateTimeAddValueInputRangeTypes.Fixed && dateTime.AddValueInputRangeUpperLimit;
                this.comboBoxUpperLimitReference.Enabled = DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeUpperLimitType && dateTime.AddValueInputRangeUpperLimit;
            } else {
                // The check box still mirrors the stored flag even when the feature is
                // unavailable.
                this.checkBoxUpperLimitCheck.Checked = dateTime.AddValueInputRangeUpperLimit;
                //218
                this.radioButtonUpperLimitiFixed.Enabled = dateTime.AddValueInputRangeUpperLimit ? addValueUpperLimitEnabled : addValueUpperLimitEnabled;
                this.radioButtonUpperLimitiFixed.Checked = (DateTimeAddValueInputRangeTypes.Fixed == addValueInputRangeUpperLimitType);
                //218
                this.radioButtonUpperLimitReference.Enabled = dateTime.AddValueInputRangeUpperLimit ? addValueUpperLimitEnabled : addValueUpperLimitEnabled;
                this.radioButtonUpperLimitReference.Checked = (DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeUpperLimitType);
                //218
                this.numericUpDownUpperLimitFixed.Enabled = dateTime.AddValueInputRangeUpperLimit ? addValueUpperLimitEnabled : addValueUpperLimitEnabled;
                this.comboBoxUpperLimitReference.Enabled = dateTime.AddValueInputRangeUpperLimit ? addValueUpperLimitEnabled : addValueUpperLimitEnabled;
            }
            #endregion â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(End)

            // The stored value is clamped into AddValueMin..AddValueMax, and an out-of-range value
            // is written back to the item without a notification. Example: AddValueMax 31 and a
            // stored 40 put 31 in both the spinner and the item.
            int oldValue = dateTime.AddValueInputRangeUpperLimitValue;
            if (oldValue > dateTime.AddValueMax) {
                // The value is set while the designer maximum of 999 is still in force; the
                // maximum is narrowed only afterwards, once the value already fits.
                this.numericUpDownUpperLimitFixed.Value = dateTime.AddValueMax;
                dateTime.AddValueInputRangeUpperLimitValue = dateTime.AddValueMax;
            } else if (oldValue < dateTime.AddValueMin) {
                this.numericUpDownUpperLimitFixed.Value = dateTime.AddValueMin;
                dateTime.AddValueInputRangeUpperLimitValue = dateTime.AddValueMin;
            } else {
                this.numericUpDownUpperLimitFixed.Value = (decimal)oldValue;
            }
            // Set after the value so that narrowing the maximum cannot fail against an older,
            // larger value.
            this.numericUpDownUpperLimitFixed.Maximum = dateTime.AddValueMax;

            // The reference combo is filled only in Reference mode, with the candidate field names
            // and the stored name selected; in Fixed mode it is emptied.
            if (DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeUpperLimitType) {
                ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxUpperLimitReference, dateTime, "AddValueReferenceFieldName", this.Site, dateTime.AddValueUpperLimitReferenceFieldName, false);
                //2016/10/03 â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFAÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅ^2ÇÃï\é¶åÎÇËëŒâû 
                this.comboBoxUpperLimitReference.SelectedText = dateTime.AddValueUpperLimitReferenceFieldName;
                //218 â¡éZãÊï™AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(End)
            } else {
                // Emptying the combo means a later switch to Reference shows no choices until
                // LoadProperty runs again.
                this.comboBoxUpperLimitReference.Items.Clear();
            }
        }

        /// <summary>
        /// â¡éZ痒メgópä÷êî
        /// + -
        /// </summary>
        /// <param name="dateTime"></param>
        private void setLowerLimitCheck(LayoutItemDateTime dateTime) {
            // Mirrors setUpperLimitCheck for the lower limit and also sets up the unique-process
            // label and combo.
            InputDeviceDateTimeItemInfo info = dateTime.DeviceInfo.InputDeviceInfo.DateTimeItemInfo;
            // Same availability rule as the upper limit: device support, AllowToAdd and
            // InputAddValue must all hold.
            bool lowerLimitEnabled = info.IsAvailableAdditionalValueInputRangeCheck && dateTime.AllowToAdd && dateTime.InputAddValue;
            this.checkBoxLowerLimitCheck.Enabled = lowerLimitEnabled;

            #region â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(Start)
            DateTimeAddValueInputRangeTypes addValueInputRangeLowerLimitType = dateTime.AddValueInputRangeLowerLimitType;
            // When offered, the radios follow the limit check box, and only the spinner or combo
            // that matches the stored type is enabled, and only while the check is on.
            if (lowerLimitEnabled) {
                this.checkBoxLowerLimitCheck.Checked = dateTime.AddValueInputRangeLowerLimit;
                this.radioButtonLowerLimitFixed.Enabled = dateTime.AddValueInputRangeLowerLimit;
                this.radioButtonLowerLimitFixed.Checked = (DateTimeAddValueInputRangeTypes.Fixed == addValueInputRangeLowerLimitType);
                this.radioButtonLowerLimitReference.Enabled = dateTime.AddValueInputRangeLowerLimit;
                this.radioButtonLowerLimitReference.Checked = (DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeLowerLimitType);
                this.numericUpDownLowerLimitFixed.Enabled = addValueInputRangeLowerLimitType == DateTimeAddValueInputRangeTypes.Fixed && dateTime.AddValueInputRangeLowerLimit;
                this.comboBoxLowerLimitReference.Enabled = DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeLowerLimitType && dateTime.AddValueInputRangeLowerLimit;
                //ô˜ï”èàóùíä
                bool combineEnabled = DateTimeAddIntervalTypes.Day == dateTime.AddInterval || DateTimeAddIntervalTypes.OrdinalDay == dateTime.AddInterval;
                // The unique-process label and combo need the Reference type, a Day or OrdinalDay
                // interval and the check switched on.
                this.labelUniqueProcess.Enabled = DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeLowerLimitType && combineEnabled != false && dateTime.AddValueInputRangeLowerLimit;
                this.comboBoxUniqueProcess.Enabled = DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeLowerLimitType && combineEnabled != false && dateTime.AddValueInputRangeLowerLimit;
            } else {
                // The check box still mirrors the stored flag while the feature is unavailable.
                this.checkBoxLowerLimitCheck.Checked = dateTime.AddValueInputRangeLowerLimit;
                //218
                this.radioButtonLowerLimitFixed.Enabled = dateTime.AddValueInputRangeLowerLimit ? lowerLimitEnabled : lowerLimitEnabled;
                this.radioButtonLowerLimitFixed.Checked = (DateTimeAddValueInputRangeTypes.Fixed == addValueInputRangeLowerLimitType);
                //218
                this.radioButtonLowerLimitReference.Enabled = dateTime.AddValueInputRangeLowerLimit ? lowerLimitEnabled : lowerLimitEnabled;
                this.radioButtonLowerLimitReference.Checked = (DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeLowerLimitType);
                //218
                this.numericUpDownLowerLimitFixed.Enabled = dateTime.AddValueInputRangeLowerLimit ? lowerLimitEnabled : lowerLimitEnabled;
                this.comboBoxLowerLimitReference.Enabled = dateTime.AddValueInputRangeLowerLimit ? lowerLimitEnabled : lowerLimitEnabled;
                //ô˜ï”èàóùíä
                this.labelUniqueProcess.Enabled = dateTime.AddValueInputRangeLowerLimit ? lowerLimitEnabled : lowerLimitEnabled;
                this.comboBoxUniqueProcess.Enabled = dateTime.AddValueInputRangeLowerLimit ? lowerLimitEnabled : lowerLimitEnabled;
            }
            #endregion â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(End)

            // Same clamping into AddValueMin..AddValueMax as for the upper limit, writing a
            // corrected value back to the item.
            int oldValue = dateTime.AddValueInputRangeLowerLimitValue;
            if (oldValue > dateTime.AddValueMax) {
                this.numericUpDownLowerLimitFixed.Value = dateTime.AddValueMax;
                dateTime.AddValueInputRangeLowerLimitValue = dateTime.AddValueMax;
            } else if (oldValue < dateTime.AddValueMin) {
                this.numericUpDownLowerLimitFixed.Value = dateTime.AddValueMin;
                dateTime.AddValueInputRangeLowerLimitValue = dateTime.AddValueMin;
            } else {
                this.numericUpDownLowerLimitFixed.Value = (decimal)oldValue;
            }
            // Narrowed only after the value has been set, as for the upper limit.
            this.numericUpDownLowerLimitFixed.Maximum = dateTime.AddValueMax;

            // In Reference mode both the reference-field combo and the unique-process combo are
            // filled; otherwise both are emptied.
            if (DateTimeAddValueInputRangeTypes.Reference == addValueInputRangeLowerLimitType) {
                ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxLowerLimitReference, dateTime, "AddValueReferenceFieldName", this.Site, dateTime.AddValueLowerLimitReferenceFieldName, false);
                //2016/10/03 â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFAÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅ^2ÇÃï\é¶åÎÇËëŒâû 
                this.comboBoxLowerLimitReference.SelectedText = dateTime.AddValueLowerLimitReferenceFieldName;
                //ô˜ï”
                //218 â¡éZ痒メ AÉZÉbÉTÅ[ÉåÉtÉ@ÉåÉìÉXÉtÉBÅ[ÉãÉhÅiãÊï™ÅjÅFâ¡éZãÊï™ägópã@î\Ç™égópâ¬é˛Ç∆Ç»ÇÈÇÊÇ§Ç…ìåìå(End)
                ComboBoxListHelper.CreateItemComboBoxProperty(this.comboBoxUniqueProcess, dateTime, "AddValueInputRangeUniqueProcessTypes", this.Site, dateTime.AddValueInputRangeUniqueProcessTypes, false);
                // The index is forced to match the stored setting, using the same mapping that
                // comboBoxUniqueProcess_SelectionChangeCommitted uses when reading it back: None
                // is 0, anything else 1.
                if(dateTime.AddValueInputRangeUniqueProcessTypes == DateTimeAddValueInputRangeUniqueProcessTypes.None){
                    this.comboBoxUniqueProcess.SelectedIndex = 0;
                } else {
                    this.comboBoxUniqueProcess.SelectedIndex = 1;
                }
            } else {
                // Both combos are emptied in Fixed mode, so they show no choices until the next
                // reload in Reference mode.
                this.comboBoxLowerLimitReference.Items.Clear();
                this.comboBoxUniqueProcess.Items.Clear();
            }
        }

        /// <summary>
        /// The help topic is looked up by the class name, so renaming the class changes the topic
        /// it opens.
        /// </summary>
        private void ShowHelp() {
            HelpInfo.ShowHelp(nameof(AddValueFieldReferenceDialog));
        }

        /// <summary>
        /// Wired to both CheckedChanged and Click, so one user click can run it twice; each run
        /// stores the same Checked value, so the second write changes nothing.
        /// </summary>
        private void CheckBox1_Click(object sender, EventArgs e) {
            CheckBox cbox = sender as CheckBox;

            // Only an item that can be read as a field stores the flag; otherwise the click has no
            // effect on data.
            LayoutItemField field = CurrentObject as LayoutItemField;
            if (null != field) {
                field.SetPassCheckValue = cbox.Checked;
            }
        }

        /// <summary>
        /// Stores the chosen clear timing on the field; the combo items are the enum values added
        /// by ComboBoxListHelper in LoadProperty.
        /// </summary>
        private void comboBoxClearTimingInput_SelectionChangeCommitted(object sender, EventArgs e) {
            try {
                if (this.mDataLoading) return;

                object selectedValue = (sender as ComboBox)?.SelectedItem;
                LayoutItemField field = this.CurrentObject as LayoutItemField;
                // A missing field, or a selection that is not a ClearTimingSequenceTypes value,
                // reloads the controls instead of writing.
                if (null == field || !(selectedValue is ClearTimingSequenceTypes)) {
                    this.LoadProperty();
                    return;
                }

                ClearTimingSequenceTypes oldValue = field.ClearTimingInput;
                field.ClearTimingInput = (ClearTimingSequenceTypes)selectedValue;
                // Notifies only if the field actually stored a different timing.
                if (field.ClearTimingInput != oldValue) {
                    this.OnPropertyValueChanged();
                }
            } catch (Exception exception) {
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                this.LoadProperty();
            }
        }

        /// <summary>
        /// Despite its name, this handler is wired to the check box's Click event; it stores
        /// whether input values are saved.
        /// </summary>
        private void checkBoxSaveInputValue_CheckedChanged(object sender, EventArgs e) {
            // The reload is deferred until after the first try block, so that a failure during the
            // reload gets its own error message.
            bool reloadProperty = false;
            try {
                if (this.mDataLoading) return;

                LayoutItemField field = this.CurrentObject as LayoutItemField;
                if (null == field) {
                    this.LoadProperty();
                    return;
                }

                bool oldValue = field.SaveInputValue;
                field.SaveInputValue = this.checkBoxSaveInputValue.Checked;
                // Notifies only if the field actually stored a different flag.
                if (field.SaveInputValue != oldValue) {
                    this.OnPropertyValueChanged();
                }
            } catch (Exception exception) {
                // After a failed write the controls are rebuilt so the check box again shows the
                // stored value.
                reloadProperty = true;
                MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            if (reloadProperty) {
                try {
                    // A reload failure is reported as an error without letting the exception
                    // escape the event handler.
                    this.LoadProperty();
                } catch (Exception exception) {
                    MessageBox.Show(exception.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }

    }
}
