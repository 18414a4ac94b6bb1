/*
 * Edits the text-related layout settings of whatever CurrentObject holds: one LayoutItemText, a
 * LayoutGroup, or a list of selected ILayoutLocatedItem. These settings are font style toggles,
 * vertical alignment, line feed options, rectangle adjust, minimum line count and a reference item
 * for height adjustment. LoadProperty copies the data into the controls while mDataLoading is
 * true, and every change handler returns early during that time. Handlers write a single text
 * item's properties directly. For groups and multi-selections they pass the value to OnProperty...
 * methods of the base class instead. The mOld... fields keep the value last shown for groups and
 * selections, where no single item holds it, for change detection and rollback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.ComponentModel;
using System.Globalization;
using DalleTro.PrinterInfos;
using DalleTro.Files;
using DalleTro.Elements;
using LayoutSettings = DalleTro.Elements.LayoutSettings;
using DalleTro.Finder;
using DalleTro;
using DalleTro.Help;
using SylaRio.DataComboBoxObject;
using SylaRio.Properties;
using SylaRio.Language;

namespace SylaRio.PropertyDataDialog
{
    /// <summary>
    /// テキスト編集ダイアログクラス。
    /// </summary>
    public class TextDetailDialog : DetailForm
    {
        #region フィールド

        /// <summary>
        /// Container that owns the ToolTip created in InitializeComponent; Dispose releases it
        /// together with the form.
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.GroupBox groupBoxTypefaceAndFormat;
        private System.Windows.Forms.CheckBox checkBoxFontBold;
        private System.Windows.Forms.CheckBox checkBoxFontUnderLine;
        private System.Windows.Forms.CheckBox checkBoxFontItalic;
        private System.Windows.Forms.GroupBox groupBoxLinefeed;
        private System.Windows.Forms.TextBox textBoxLinefeedableSymbol;
        private System.Windows.Forms.ComboBox comboBoxForcedLinefeedSymbol;
        private System.Windows.Forms.NumericUpDown numericUpDownLineSpace;
        private System.Windows.Forms.NumericUpDown numericUpDownCharactersPerLine;
        private System.Windows.Forms.Label labelLinefeedableSymbol;
        private System.Windows.Forms.Label labelForcedLinefeedSymbol;
        private System.Windows.Forms.Label labelLineSpace;
        private System.Windows.Forms.Label labelCharactersPerLine;
        private System.Windows.Forms.Button buttonClose;
        private System.Windows.Forms.Label labelLineSpaceUnit;
        private System.Windows.Forms.Label labelCharactersPerLineUnit;
        private System.Windows.Forms.CheckBox checkBoxProportional;
        private System.Windows.Forms.CheckBox checkBoxJustifyTop;
        private System.Windows.Forms.CheckBox checkBoxJustifyVerticalCenter;
        /// <summary>
        /// Unlike its sibling controls this checkbox is declared public, so code outside the class
        /// can reach it directly.
        /// </summary>
        public System.Windows.Forms.CheckBox checkBoxJustifyBottom;
        private System.Windows.Forms.ToolTip toolTip;
        private System.Windows.Forms.CheckBox checkBoxPrintableOnlyWhenDump;
        private System.Windows.Forms.GroupBox groupBoxRelativePosition;
        private System.Windows.Forms.Label labelRelativeValueUnit;
        private System.Windows.Forms.NumericUpDown numericUpDownRelativeValue;
        private System.Windows.Forms.Label labelRelativeValue;
        private System.Windows.Forms.ComboBox comboBoxUnderlyingObject;
        private System.Windows.Forms.Label labelUnderlyingObject;
        private System.Windows.Forms.GroupBox groupBoxHeightAdjustment;
        private System.Windows.Forms.Label labelMinimumNumberOfLinesUnit;
        private System.Windows.Forms.NumericUpDown numericUpDownMinimumNumberOfLines;
        private System.Windows.Forms.Label labelMinimumNumberOfLines;
        private System.Windows.Forms.ComboBox comboBoxLineFeedType;
        private System.Windows.Forms.Label labelLineFeedType;
        /// <summary>
        /// On a single text item, toggling this checkbox shows one of two information messages,
        /// chosen by whether the stored value was switched on or off.
        /// </summary>
        private System.Windows.Forms.CheckBox checkBoxTextEditingForLorveVelCompatibility;
        private System.Windows.Forms.GroupBox groupBoxRectangleAdjust;
        private System.Windows.Forms.NumericUpDown numericUpDownRectangleAdjust;
        private System.Windows.Forms.Label labelWidthUnit;
        private System.Windows.Forms.Label labelRectangleAdjust;
        private System.Windows.Forms.CheckBox checkBoxUseRectangleAdjust;

        /// <summary>
        /// データの読込中ならtrue。
        /// </summary>
        private bool mDataLoading;

        /// <summary>
        /// NumericUpDownのメッセージ。
        /// </summary>
        private NumericUpDownMessage mNumericUpDownMessage;

        /// <summary>
        /// Tooltip texts read once by ToolTipSettings from the three alignment buttons.
        /// LoadProperty shows the plain strings for horizontal text and the V strings for vertical
        /// fonts when it swaps the button images.
        /// </summary>
        string mToolTipJustifyTop;
        string mToolTipJustifyTopV;
        string mToolTipJustifyVerticalCenter;
        string mToolTipJustifyVerticalCenterV;
        string mToolTipJustifyBottom;
        string mToolTipJustifyBottomV;

        /// <summary>
        /// 切り替え前の高さ調整値
        /// </summary>
        private decimal mOldRelativeValue;

        /// <summary>
        /// 切り替え前の行送り方法
        /// </summary>
        private LineFeedTypes? mOldLineFeedTypeValue;

        /// <summary>
        /// 切り替え前の1行に印刷できる文字数
        /// </summary>
        private decimal mOldCharsPerLineValue;

        /// <summary>
        /// 切り替え前の行送りピッチ
        /// </summary>
        private decimal mOldLineFeedPitchValue;

        /// <summary>
        /// 切り替え前の強制的改行を行う制御文字
        /// </summary>
        private string mOldLineFeedStringValue;

        /// <summary>
        /// 切り替え前の折り返しコードリスト
        /// </summary>
        private string mOldLineFeedableCharsValue;

        /// <summary>
        /// 切り替え前の矩形調整利用フラグ
        /// </summary>
        private decimal mOldUseRectangleAdjust;

        /// <summary>
        /// 切り替え前の矩形の幅を増減する付加値
        /// </summary>
        private decimal mOldRectangleAdjustValue;

        /// <summary>
        /// 切り替え前の最低印刷行数
        /// </summary>
        private decimal mOldMinimumNumberOfLinesValue;

        #endregion

        #region デストラクタ

        /// <summary>
        /// オブジェクトによって現在使用されているすべてのアンマネージドリソースを解放し、
        /// オプションでマネージドリソースも解放します。
        /// </summary>
        /// <param name="disposing">マネージドリソースを破棄する場合は true を指定し、その他の場合は false を指定します。</param>
        protected override void Dispose(bool disposing)
        {
            // components can be null if InitializeComponent never ran. Managed parts are released
            // only when disposing is true, while base.Dispose runs in both cases.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Windowsフォーム デザイナで生成されたコード

        /// <summary>
        /// デザイナのサポートに必要なメソッドです。
        /// このメソッドの内容をコード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TextDetailDialog));
            checkBoxProportional = new CheckBox();
            checkBoxJustifyTop = new CheckBox();
            checkBoxJustifyBottom = new CheckBox();
            checkBoxJustifyVerticalCenter = new CheckBox();
            groupBoxTypefaceAndFormat = new GroupBox();
            checkBoxFontUnderLine = new CheckBox();
            checkBoxFontItalic = new CheckBox();
            checkBoxFontBold = new CheckBox();
            groupBoxLinefeed = new GroupBox();
            comboBoxLineFeedType = new ComboBox();
            labelLineFeedType = new Label();
            labelCharactersPerLineUnit = new Label();
            labelLineSpaceUnit = new Label();
            textBoxLinefeedableSymbol = new TextBox();
            comboBoxForcedLinefeedSymbol = new ComboBox();
            numericUpDownLineSpace = new NumericUpDown();
            numericUpDownCharactersPerLine = new NumericUpDown();
            labelLinefeedableSymbol = new Label();
            labelForcedLinefeedSymbol = new Label();
            labelLineSpace = new Label();
            labelCharactersPerLine = new Label();
            buttonClose = new Button();
            toolTip = new ToolTip(components);
            checkBoxPrintableOnlyWhenDump = new CheckBox();
            groupBoxRelativePosition = new GroupBox();
            labelUnderlyingObject = new Label();
            labelRelativeValueUnit = new Label();
            numericUpDownRelativeValue = new NumericUpDown();
            labelRelativeValue = new Label();
            comboBoxUnderlyingObject = new ComboBox();
            groupBoxHeightAdjustment = new GroupBox();
            labelMinimumNumberOfLinesUnit = new Label();
            numericUpDownMinimumNumberOfLines = new NumericUpDown();
            labelMinimumNumberOfLines = new Label();
            checkBoxTextEditingForLorveVelCompatibility = new CheckBox();
            groupBoxRectangleAdjust = new GroupBox();
            checkBoxUseRectangleAdjust = new CheckBox();
            numericUpDownRectangleAdjust = new NumericUpDown();
            labelWidthUnit = new Label();
            labelRectangleAdjust = new Label();
            groupBoxTypefaceAndFormat.SuspendLayout();
            groupBoxLinefeed.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownLineSpace)).BeginInit();
            ((ISupportInitialize)(this.numericUpDownCharactersPerLine)).BeginInit();
            groupBoxRelativePosition.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownRelativeValue)).BeginInit();
            groupBoxHeightAdjustment.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownMinimumNumberOfLines)).BeginInit();
            groupBoxRectangleAdjust.SuspendLayout();
            ((ISupportInitialize)(this.numericUpDownRectangleAdjust)).BeginInit();
            SuspendLayout();
            // 
            // checkBoxProportional
            // 
            resources.ApplyResources(checkBoxProportional, "checkBoxProportional");
            checkBoxProportional.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxProportional.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxProportional.Image = Resources.ToolFontProportional;
            checkBoxProportional.Name = "checkBoxProportional";
            toolTip.SetToolTip(checkBoxProportional, resources.GetString("checkBoxProportional.ToolTip"));
            checkBoxProportional.UseVisualStyleBackColor = true;
            checkBoxProportional.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxJustifyTop
            // 
            resources.ApplyResources(checkBoxJustifyTop, "checkBoxJustifyTop");
            checkBoxJustifyTop.AutoCheck = false;
            checkBoxJustifyTop.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxJustifyTop.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxJustifyTop.Image = Resources.ToolAlignmentTop;
            checkBoxJustifyTop.Name = "checkBoxJustifyTop";
            toolTip.SetToolTip(checkBoxJustifyTop, resources.GetString("checkBoxJustifyTop.ToolTip"));
            checkBoxJustifyTop.UseVisualStyleBackColor = true;
            checkBoxJustifyTop.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxJustifyBottom
            // 
            resources.ApplyResources(checkBoxJustifyBottom, "checkBoxJustifyBottom");
            checkBoxJustifyBottom.AutoCheck = false;
            checkBoxJustifyBottom.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxJustifyBottom.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxJustifyBottom.Image = Resources.ToolAlignmentBottom;
            checkBoxJustifyBottom.Name = "checkBoxJustifyBottom";
            toolTip.SetToolTip(checkBoxJustifyBottom, resources.GetString("checkBoxJustifyBottom.ToolTip"));
            checkBoxJustifyBottom.UseVisualStyleBackColor = true;
            checkBoxJustifyBottom.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxJustifyVerticalCenter
            // 
            resources.ApplyResources(checkBoxJustifyVerticalCenter, "checkBoxJustifyVerticalCenter");
            checkBoxJustifyVerticalCenter.AutoCheck = false;
            checkBoxJustifyVerticalCenter.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxJustifyVerticalCenter.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxJustifyVerticalCenter.Image = Resources.ToolAlignmentMiddle;
            checkBoxJustifyVerticalCenter.Name = "checkBoxJustifyVerticalCenter";
            toolTip.SetToolTip(checkBoxJustifyVerticalCenter, resources.GetString("checkBoxJustifyVerticalCenter.ToolTip"));
            checkBoxJustifyVerticalCenter.UseVisualStyleBackColor = true;
            checkBoxJustifyVerticalCenter.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // groupBoxTypefaceAndFormat
            // 
            resources.ApplyResources(groupBoxTypefaceAndFormat, "groupBoxTypefaceAndFormat");
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxJustifyVerticalCenter);
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxJustifyBottom);
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxJustifyTop);
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxProportional);
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxFontUnderLine);
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxFontItalic);
            groupBoxTypefaceAndFormat.Controls.Add(this.checkBoxFontBold);
            groupBoxTypefaceAndFormat.Name = "groupBoxTypefaceAndFormat";
            groupBoxTypefaceAndFormat.TabStop = false;
            // 
            // checkBoxFontUnderLine
            // 
            resources.ApplyResources(checkBoxFontUnderLine, "checkBoxFontUnderLine");
            checkBoxFontUnderLine.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxFontUnderLine.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxFontUnderLine.Image = Resources.ToolFontUnderLine;
            checkBoxFontUnderLine.Name = "checkBoxFontUnderLine";
            toolTip.SetToolTip(checkBoxFontUnderLine, resources.GetString("checkBoxFontUnderLine.ToolTip"));
            checkBoxFontUnderLine.UseVisualStyleBackColor = true;
            checkBoxFontUnderLine.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxFontItalic
            // 
            resources.ApplyResources(checkBoxFontItalic, "checkBoxFontItalic");
            checkBoxFontItalic.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxFontItalic.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxFontItalic.Image = Resources.ToolFontItalic;
            checkBoxFontItalic.Name = "checkBoxFontItalic";
            toolTip.SetToolTip(checkBoxFontItalic, resources.GetString("checkBoxFontItalic.ToolTip"));
            checkBoxFontItalic.UseVisualStyleBackColor = true;
            checkBoxFontItalic.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // checkBoxFontBold
            // 
            resources.ApplyResources(checkBoxFontBold, "checkBoxFontBold");
            checkBoxFontBold.FlatAppearance.BorderColor = System.Drawing.Color.Black;
            checkBoxFontBold.FlatAppearance.CheckedBackColor = System.Drawing.Color.CornflowerBlue;
            checkBoxFontBold.Image = Resources.ToolFontBold;
            checkBoxFontBold.Name = "checkBoxFontBold";
            toolTip.SetToolTip(checkBoxFontBold, resources.GetString("checkBoxFontBold.ToolTip"));
            checkBoxFontBold.UseVisualStyleBackColor = true;
            checkBoxFontBold.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // groupBoxLinefeed
            // 
            resources.ApplyResources(groupBoxLinefeed, "groupBoxLinefeed");
            groupBoxLinefeed.Controls.Add(this.comboBoxLineFeedType);
            groupBoxLinefeed.Controls.Add(this.labelLineFeedType);
            groupBoxLinefeed.Controls.Add(this.labelCharactersPerLineUnit);
            groupBoxLinefeed.Controls.Add(this.labelLineSpaceUnit);
            groupBoxLinefeed.Controls.Add(this.textBoxLinefeedableSymbol);
            groupBoxLinefeed.Controls.Add(this.comboBoxForcedLinefeedSymbol);
            groupBoxLinefeed.Controls.Add(this.numericUpDownLineSpace);
            groupBoxLinefeed.Controls.Add(this.numericUpDownCharactersPerLine);
            groupBoxLinefeed.Controls.Add(this.labelLinefeedableSymbol);
            groupBoxLinefeed.Controls.Add(this.labelForcedLinefeedSymbol);
            groupBoxLinefeed.Controls.Add(this.labelLineSpace);
            groupBoxLinefeed.Controls.Add(this.labelCharactersPerLine);
            groupBoxLinefeed.Name = "groupBoxLinefeed";
            groupBoxLinefeed.TabStop = false;
            // 
            // comboBoxLineFeedType
            // 
            resources.ApplyResources(comboBoxLineFeedType, "comboBoxLineFeedType");
            comboBoxLineFeedType.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxLineFeedType.FormattingEnabled = true;
            comboBoxLineFeedType.Name = "comboBoxLineFeedType";
            this.comboBoxLineFeedType.SelectionChangeCommitted += new System.EventHandler(this.comboBoxLineFeedType_SelectionChangeCommitted);
            // 
            // labelLineFeedType
            // 
            resources.ApplyResources(labelLineFeedType, "labelLineFeedType");
            labelLineFeedType.Name = "labelLineFeedType";
            // 
            // labelCharactersPerLineUnit
            // 
            resources.ApplyResources(labelCharactersPerLineUnit, "labelCharactersPerLineUnit");
            labelCharactersPerLineUnit.Name = "labelCharactersPerLineUnit";
            // 
            // labelLineSpaceUnit
            // 
            resources.ApplyResources(labelLineSpaceUnit, "labelLineSpaceUnit");
            labelLineSpaceUnit.Name = "labelLineSpaceUnit";
            // 
            // textBoxLinefeedableSymbol
            // 
            resources.ApplyResources(textBoxLinefeedableSymbol, "textBoxLinefeedableSymbol");
            textBoxLinefeedableSymbol.Name = "textBoxLinefeedableSymbol";
            textBoxLinefeedableSymbol.Enter += new System.EventHandler(this.TextBox_Enter);
            textBoxLinefeedableSymbol.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxLinefeedableSymbol_Validating);
            // 
            // comboBoxForcedLinefeedSymbol
            // 
            resources.ApplyResources(comboBoxForcedLinefeedSymbol, "comboBoxForcedLinefeedSymbol");
            comboBoxForcedLinefeedSymbol.FormattingEnabled = true;
            comboBoxForcedLinefeedSymbol.Name = "comboBoxForcedLinefeedSymbol";
            this.comboBoxForcedLinefeedSymbol.SelectionChangeCommitted += new System.EventHandler(this.comboBoxForcedLinefeedSymbol_SelectionChangeCommitted);
            this.comboBoxForcedLinefeedSymbol.KeyDown += new System.Windows.Forms.KeyEventHandler(this.comboBoxForcedLinefeedSymbol_KeyDown);
            this.comboBoxForcedLinefeedSymbol.Validating += new System.ComponentModel.CancelEventHandler(this.comboBoxForcedLinefeedSymbol_Validating);
            // 
            // numericUpDownLineSpace
            // 
            numericUpDownLineSpace.DecimalPlaces = 1;
            resources.ApplyResources(numericUpDownLineSpace, "numericUpDownLineSpace");
            numericUpDownLineSpace.Name = "numericUpDownLineSpace";
            this.numericUpDownLineSpace.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownLineSpace.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownLineSpace.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownLineSpace.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // numericUpDownCharactersPerLine
            // 
            resources.ApplyResources(numericUpDownCharactersPerLine, "numericUpDownCharactersPerLine");
            numericUpDownCharactersPerLine.Name = "numericUpDownCharactersPerLine";
            this.numericUpDownCharactersPerLine.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownCharactersPerLine.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownCharactersPerLine.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownCharactersPerLine.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelLinefeedableSymbol
            // 
            resources.ApplyResources(labelLinefeedableSymbol, "labelLinefeedableSymbol");
            labelLinefeedableSymbol.Name = "labelLinefeedableSymbol";
            // 
            // labelForcedLinefeedSymbol
            // 
            resources.ApplyResources(labelForcedLinefeedSymbol, "labelForcedLinefeedSymbol");
            labelForcedLinefeedSymbol.Name = "labelForcedLinefeedSymbol";
            // 
            // labelLineSpace
            // 
            resources.ApplyResources(labelLineSpace, "labelLineSpace");
            labelLineSpace.Name = "labelLineSpace";
            // 
            // labelCharactersPerLine
            // 
            resources.ApplyResources(labelCharactersPerLine, "labelCharactersPerLine");
            labelCharactersPerLine.Name = "labelCharactersPerLine";
            // 
            // buttonClose
            // 
            resources.ApplyResources(buttonClose, "buttonClose");
            buttonClose.Name = "buttonClose";
            buttonClose.UseVisualStyleBackColor = true;
            buttonClose.Click += new System.EventHandler(this.buttonClose_Click);
            // 
            // toolTip
            // 
            toolTip.ShowAlways = true;
            // 
            // checkBoxPrintableOnlyWhenDump
            // 
            resources.ApplyResources(checkBoxPrintableOnlyWhenDump, "checkBoxPrintableOnlyWhenDump");
            checkBoxPrintableOnlyWhenDump.Name = "checkBoxPrintableOnlyWhenDump";
            checkBoxPrintableOnlyWhenDump.UseVisualStyleBackColor = true;
            checkBoxPrintableOnlyWhenDump.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // groupBoxRelativePosition
            // 
            resources.ApplyResources(groupBoxRelativePosition, "groupBoxRelativePosition");
            groupBoxRelativePosition.Controls.Add(this.labelUnderlyingObject);
            groupBoxRelativePosition.Controls.Add(this.labelRelativeValueUnit);
            groupBoxRelativePosition.Controls.Add(this.numericUpDownRelativeValue);
            groupBoxRelativePosition.Controls.Add(this.labelRelativeValue);
            groupBoxRelativePosition.Controls.Add(this.comboBoxUnderlyingObject);
            groupBoxRelativePosition.Name = "groupBoxRelativePosition";
            groupBoxRelativePosition.TabStop = false;
            // 
            // labelUnderlyingObject
            // 
            resources.ApplyResources(labelUnderlyingObject, "labelUnderlyingObject");
            labelUnderlyingObject.Name = "labelUnderlyingObject";
            // 
            // labelRelativeValueUnit
            // 
            resources.ApplyResources(labelRelativeValueUnit, "labelRelativeValueUnit");
            labelRelativeValueUnit.Name = "labelRelativeValueUnit";
            // 
            // numericUpDownRelativeValue
            // 
            numericUpDownRelativeValue.DecimalPlaces = 3;
            resources.ApplyResources(numericUpDownRelativeValue, "numericUpDownRelativeValue");
            numericUpDownRelativeValue.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            -2147483648});
            numericUpDownRelativeValue.Name = "numericUpDownRelativeValue";
            this.numericUpDownRelativeValue.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownRelativeValue.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownRelativeValue.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownRelativeValue.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelRelativeValue
            // 
            resources.ApplyResources(labelRelativeValue, "labelRelativeValue");
            labelRelativeValue.Name = "labelRelativeValue";
            // 
            // comboBoxUnderlyingObject
            // 
            resources.ApplyResources(comboBoxUnderlyingObject, "comboBoxUnderlyingObject");
            comboBoxUnderlyingObject.DropDownStyle = ComboBoxStyle.DropDownList;
            comboBoxUnderlyingObject.FormattingEnabled = true;
            comboBoxUnderlyingObject.Name = "comboBoxUnderlyingObject";
            this.comboBoxUnderlyingObject.SelectionChangeCommitted += new System.EventHandler(this.comboBoxUnderlyingObject_SelectionChangeCommitted);
            // 
            // groupBoxHeightAdjustment
            // 
            resources.ApplyResources(groupBoxHeightAdjustment, "groupBoxHeightAdjustment");
            groupBoxHeightAdjustment.Controls.Add(this.labelMinimumNumberOfLinesUnit);
            groupBoxHeightAdjustment.Controls.Add(this.numericUpDownMinimumNumberOfLines);
            groupBoxHeightAdjustment.Controls.Add(this.labelMinimumNumberOfLines);
            groupBoxHeightAdjustment.Name = "groupBoxHeightAdjustment";
            groupBoxHeightAdjustment.TabStop = false;
            // 
            // labelMinimumNumberOfLinesUnit
            // 
            resources.ApplyResources(labelMinimumNumberOfLinesUnit, "labelMinimumNumberOfLinesUnit");
            labelMinimumNumberOfLinesUnit.Name = "labelMinimumNumberOfLinesUnit";
            // 
            // numericUpDownMinimumNumberOfLines
            // 
            resources.ApplyResources(numericUpDownMinimumNumberOfLines, "numericUpDownMinimumNumberOfLines");
            numericUpDownMinimumNumberOfLines.Maximum = new decimal(new int[] {
            9999,
            0,
            0,
            0});
            numericUpDownMinimumNumberOfLines.Name = "numericUpDownMinimumNumberOfLines";
            this.numericUpDownMinimumNumberOfLines.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownMinimumNumberOfLines.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownMinimumNumberOfLines.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownMinimumNumberOfLines.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelMinimumNumberOfLines
            // 
            resources.ApplyResources(labelMinimumNumberOfLines, "labelMinimumNumberOfLines");
            labelMinimumNumberOfLines.Name = "labelMinimumNumberOfLines";
            // 
            // checkBoxTextEditingForLorveVelCompatibility
            // 
            resources.ApplyResources(checkBoxTextEditingForLorveVelCompatibility, "checkBoxTextEditingForLorveVelCompatibility");
            checkBoxTextEditingForLorveVelCompatibility.Name = "checkBoxTextEditingForLorveVelCompatibility";
            checkBoxTextEditingForLorveVelCompatibility.UseVisualStyleBackColor = true;
            checkBoxTextEditingForLorveVelCompatibility.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // groupBoxRectangleAdjust
            // 
            resources.ApplyResources(groupBoxRectangleAdjust, "groupBoxRectangleAdjust");
            groupBoxRectangleAdjust.Controls.Add(this.checkBoxUseRectangleAdjust);
            groupBoxRectangleAdjust.Controls.Add(this.numericUpDownRectangleAdjust);
            groupBoxRectangleAdjust.Controls.Add(this.labelWidthUnit);
            groupBoxRectangleAdjust.Controls.Add(this.labelRectangleAdjust);
            groupBoxRectangleAdjust.Name = "groupBoxRectangleAdjust";
            groupBoxRectangleAdjust.TabStop = false;
            // 
            // checkBoxUseRectangleAdjust
            // 
            resources.ApplyResources(checkBoxUseRectangleAdjust, "checkBoxUseRectangleAdjust");
            checkBoxUseRectangleAdjust.Name = "checkBoxUseRectangleAdjust";
            checkBoxUseRectangleAdjust.UseVisualStyleBackColor = true;
            checkBoxUseRectangleAdjust.Click += new System.EventHandler(this.CheckBox_Click);
            // 
            // numericUpDownRectangleAdjust
            // 
            resources.ApplyResources(numericUpDownRectangleAdjust, "numericUpDownRectangleAdjust");
            numericUpDownRectangleAdjust.Name = "numericUpDownRectangleAdjust";
            this.numericUpDownRectangleAdjust.ValueChanged += new System.EventHandler(this.NumericUpDown_ValueChanged);
            this.numericUpDownRectangleAdjust.Enter += new System.EventHandler(this.NumericUpDown_Enter);
            this.numericUpDownRectangleAdjust.KeyDown += new System.Windows.Forms.KeyEventHandler(this.NumericUpDown_KeyDown);
            this.numericUpDownRectangleAdjust.Validating += new System.ComponentModel.CancelEventHandler(this.NumericUpDown_Validating);
            // 
            // labelWidthUnit
            // 
            resources.ApplyResources(labelWidthUnit, "labelWidthUnit");
            labelWidthUnit.Name = "labelWidthUnit";
            // 
            // labelRectangleAdjust
            // 
            resources.ApplyResources(labelRectangleAdjust, "labelRectangleAdjust");
            labelRectangleAdjust.Name = "labelRectangleAdjust";
            // 
            // TextDetailDialog
            // 
            resources.ApplyResources(this, "$this");
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            Controls.Add(this.groupBoxRectangleAdjust);
            Controls.Add(this.checkBoxTextEditingForLorveVelCompatibility);
            Controls.Add(this.groupBoxHeightAdjustment);
            Controls.Add(this.groupBoxRelativePosition);
            Controls.Add(this.checkBoxPrintableOnlyWhenDump);
            Controls.Add(this.buttonClose);
            Controls.Add(this.groupBoxLinefeed);
            Controls.Add(this.groupBoxTypefaceAndFormat);
            this.HelpButton = true;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "TextDetailDialog";
            ShowIcon = false;
            ShowInTaskbar = false;
            this.HelpButtonClicked += new System.ComponentModel.CancelEventHandler(this.TextDetailDialog_HelpButtonClicked);
            this.HelpRequested += new System.Windows.Forms.HelpEventHandler(this.TextDetailDialog_HelpRequested);
            groupBoxTypefaceAndFormat.ResumeLayout(false);
            groupBoxLinefeed.ResumeLayout(false);
            groupBoxLinefeed.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownLineSpace)).EndInit();
            ((ISupportInitialize)(this.numericUpDownCharactersPerLine)).EndInit();
            groupBoxRelativePosition.ResumeLayout(false);
            groupBoxRelativePosition.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownRelativeValue)).EndInit();
            groupBoxHeightAdjustment.ResumeLayout(false);
            groupBoxHeightAdjustment.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownMinimumNumberOfLines)).EndInit();
            groupBoxRectangleAdjust.ResumeLayout(false);
            groupBoxRectangleAdjust.PerformLayout();
            ((ISupportInitialize)(this.numericUpDownRectangleAdjust)).EndInit();
            ResumeLayout(false);
            PerformLayout();

        }
        #endregion

        #region コンストラクタ

        /// <summary>
        /// 指定された文字列データでテキスト編集ダイアログを構築します。
        /// </summary>
        /// <param name="text">編集する文字列データ。</param>
        /// <param name="notify">プロパティが変更された時のイベントを処理します。</param>
        public TextDetailDialog(LayoutItemText text, INotifyPropertyValueChanged notify)
            : base(text, notify)
        {
            // デザイナ用メソッド
            InitializeComponent();

            // The flag starts false here; LoadProperty raises and clears it itself around its
            // work, so no caller needs to set it.
            mDataLoading = false;
            // One message helper serves every numeric control; NumericUpDown_ValueChanged shows it
            // when a spun or typed value is rejected.
            mNumericUpDownMessage = new NumericUpDownMessage();

            // Must run before LoadProperty, because LoadProperty replaces the alignment tooltips
            // with the cached strings. Reading them afterwards would capture an already swapped
            // text.
            ToolTipSettings();

            // Makes the size set by InitializeComponent the smallest allowed, so the dialog may be
            // enlarged but never shrunk below its laid-out size.
            this.MinimumSize = this.Size;
            // Fills the controls last, once every control exists and the tooltip strings are
            // cached.
            LoadProperty();
        }

        /// <summary>
        /// 指定されたグループのためにテキスト編集ダイアログクラスのインスタンスを構築します。
        /// </summary>
        /// <param name="group">編集する文字列データ。</param>
        /// <param name="notify">プロパティが変更された時のイベントを処理します。</param>
        /// <param name="notifyFont">変更時にフォント情報が更新されたことを通知します。</param>
        /// <param name="notifyRelativePosition">高さ調整方法や高さ調整の設定値が変更されたとき 通知を行います。</param>
        public TextDetailDialog(LayoutGroup group, INotifyPropertyValueChanged notify, INotifyPropertyFontValueChanged notifyFont, INotifyPropertyVerticalRelativePositionValueChanged notifyRelativePosition)
            : base(group, notify, notifyFont, notifyRelativePosition)
        {
            // デザイナ用メソッド
            InitializeComponent();

            // Same setup order as the single-item constructor. Here the base receives the group
            // and the font and relative-position notifiers that the group path of the handlers
            // calls into.
            mDataLoading = false;
            mNumericUpDownMessage = new NumericUpDownMessage();

            ToolTipSettings();

            this.MinimumSize = this.Size;
            LoadProperty();

        }

        /// <summary>
        /// 指定された複数オブジェクトのためにテキスト編集ダイアログクラスのインスタンスを構築します。
        /// </summary>
        /// <param name="items">編集するグループまたは文字列データのリスト。</param>
        /// <param name="notify">プロパティが変更された時のイベントを処理します。</param>
        /// <param name="notifyFont">変更時にフォント情報が更新されたことを通知します。</param>
        /// <param name="notifyRelativePosition">高さ調整方法や高さ調整の設定値が変更されたとき 通知を行います。</param>
        public TextDetailDialog(List<ILayoutLocatedItem> items, INotifyPropertyValueChanged notify, INotifyPropertyFontValueChanged notifyFont, INotifyPropertyVerticalRelativePositionValueChanged notifyRelativePosition)
            : base(items, notify, notifyFont, notifyRelativePosition)
        {
            // デザイナ用メソッド
            InitializeComponent();

            // Same order for a multi-selection; CurrentObject then holds the list, which each
            // handler flattens through GetSelectedLayoutItems before deciding where to write.
            mDataLoading = false;
            mNumericUpDownMessage = new NumericUpDownMessage();

            ToolTipSettings();

            this.MinimumSize = this.Size;
            LoadProperty();
        }

        /// <summary>
        /// ToolTipの文字列をおぼえる
        /// </summary>
        private void ToolTipSettings()
        {
            // Each button's tooltip is split into parts; the first part is kept for horizontal
            // text and the second for vertical fonts.
            string[] items = MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxJustifyTop));
            // Missing parts become String.Empty so LoadProperty never hands null to SetToolTip; a
            // tooltip that yields only one part gives an empty vertical text.
            if (items.Length > 0)
            {
                mToolTipJustifyTop = items[0];
            }
            else
            {
                mToolTipJustifyTop = String.Empty;
            }
            if (items.Length > 1)
            {
                mToolTipJustifyTopV = items[1];
            }
            else
            {
                mToolTipJustifyTopV = String.Empty;
            }

            // Same split for the middle alignment button.
            items = MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxJustifyVerticalCenter));
            if (items.Length > 0)
            {
                mToolTipJustifyVerticalCenter = items[0];
            }
            else
            {
                mToolTipJustifyVerticalCenter = String.Empty;
            }
            if (items.Length > 1)
            {
                mToolTipJustifyVerticalCenterV = items[1];
            }
            else
            {
                mToolTipJustifyVerticalCenterV = String.Empty;
            }

            // Same split for the bottom alignment button.
            items = MdiMainFrame.DevideToolTipString(toolTip.GetToolTip(checkBoxJustifyBottom));
            if (items.Length > 0)
            {
                mToolTipJustifyBottom = items[0];
            }
            else
            {
                mToolTipJustifyBottom = String.Empty;
            }
            if (items.Length > 1)
            {
                mToolTipJustifyBottomV = items[1];
            }
            else
            {
                mToolTipJustifyBottomV = String.Empty;
            }

        }
        #endregion

        #region イベントハンドラ
        /// <summary>
        /// HELPボタンが押された時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void TextDetailDialog_HelpButtonClicked(object sender, CancelEventArgs e)
        {
            try
            {
                // Cancelling keeps the form out of its built-in help mode, where the cursor turns
                // into a question mark. The dialog's own help topic is shown instead.
                e.Cancel = true; //イベントのキャンセル
                ShowHelp();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// ヘルプが要求された時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="hlpevent">イベント データを格納しているオブジェクト。</param>
        private void TextDetailDialog_HelpRequested(object sender, HelpEventArgs hlpevent)
        {
            try
            {
                // Marking the request handled stops it from travelling on to parent controls, so
                // F1 and the title-bar help button both end in ShowHelp only.
                hlpevent.Handled = true; //イベントのキャンセル
                ShowHelp();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// チェックボックスのクリック時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void CheckBox_Click(object sender, EventArgs e)
        {
            try
            {
                // Skips the handler while LoadProperty fills the controls, so a checkbox set from
                // the data is never written back as if the user had clicked it.
                if (mDataLoading)
                {
                    return;
                }

                // A single text item is changed directly. A group or a selection list makes this
                // cast fail and goes through the base-class notifiers in the else branch.
                LayoutItemText targetItem = CurrentObject as LayoutItemText;
                if (targetItem != null)
                {
                    //テキスト情報

                    //太字設定
                    if (sender == checkBoxFontBold)
                    {
                        // Bold, italic and underline copy the checkbox state straight to the item;
                        // these checkboxes toggle themselves on click because AutoCheck keeps its
                        // default for them.
                        targetItem.Bold = checkBoxFontBold.Checked;
                    }
                    //斜体設定
                    else if (sender == checkBoxFontItalic)
                    {
                        targetItem.Italic = checkBoxFontItalic.Checked;
                    }
                    //アンダーライン設定
                    else if (sender == checkBoxFontUnderLine)
                    {
                        targetItem.Underline = checkBoxFontUnderLine.Checked;
                    }
                    //固定／比例連動設定
                    else if (sender == checkBoxProportional)
                    {
                        // The property is always set; the message below only informs the user and
                        // does not undo the change.
                        targetItem.Proportional = checkBoxProportional.Checked;
                        if (targetItem.Proportional)
                        {
                            // The message appears only when proportional is now on, filling aligns
                            // right or left with spaces, and the font is not scalable. Any other
                            // combination passes silently.
                            if (targetItem.Filling == FillingTypes.AlignRightWithSpace
                                || targetItem.Filling == FillingTypes.AlignLeftWithSpace)
                            {
                                if (!targetItem.IsScalableFont)
                                {
                                    MessageBox.Show(MessageString.FillingRightAndProportional, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                                }
                            }
                        }

                    }
                    //垂直位置合わせ設定(上揃え)
                    else if (sender == checkBoxJustifyTop)
                    {
                        // The three alignment buttons have AutoCheck set to false, so a click does
                        // not toggle them. Their Checked marks change only when LoadProperty reads
                        // VerticalAlignment back.
                        targetItem.VerticalAlignment = VerticalAlignmentTypes.Top;
                    }
                    //垂直位置合わせ設定(中央揃え)
                    else if (sender == checkBoxJustifyVerticalCenter)
                    {
                        targetItem.VerticalAlignment = VerticalAlignmentTypes.Middle;
                    }
                    //垂直位置合わせ設定(下揃え)
                    else if (sender == checkBoxJustifyBottom)
                    {
                        targetItem.VerticalAlignment = VerticalAlignmentTypes.Bottom;
                    }
                    //ダンプ印刷時のみ印刷チェック
                    else if (sender == checkBoxPrintableOnlyWhenDump)
                    {
                        targetItem.PrintableOnlyWhenDump = checkBoxPrintableOnlyWhenDump.Checked;
                    }
                    //矩形調整利用チェック
                    else if (sender == checkBoxUseRectangleAdjust)
                    {
                        // The earlier value is kept to detect a switch from off to on. Switching
                        // off, or a click that leaves the stored value as it was, shows no
                        // message.
                        bool oldUseRectangleAdjust = targetItem.UseRectangleAdjust;

                        targetItem.UseRectangleAdjust = checkBoxUseRectangleAdjust.Checked;

                        // Compares against the stored property after assignment, not against the
                        // checkbox, so a setter that keeps the old value produces no warning.
                        if (oldUseRectangleAdjust != targetItem.UseRectangleAdjust && targetItem.UseRectangleAdjust)
                        {
                            MessageBox.Show(MessageString.WarningUseRectangleAdjustON, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    //KeyBoコマンド変換予定の数値文字を含むテキストフィールド
                    else if (sender == checkBoxTextEditingForLorveVelCompatibility)
                    {
                        // Both directions produce a message here: the ON text when switched on,
                        // the OFF text when switched off, and nothing if the stored value stayed
                        // the same.
                        bool oldTextEditingForLorveVelCompatibility = targetItem.TextEditingForLorveVelCompatibility;

                        targetItem.TextEditingForLorveVelCompatibility = checkBoxTextEditingForLorveVelCompatibility.Checked;

                        if (oldTextEditingForLorveVelCompatibility != targetItem.TextEditingForLorveVelCompatibility)
                        {
                            if (targetItem.TextEditingForLorveVelCompatibility)
                            {
                                MessageBox.Show(MessageString.WarningTextEditingForLorveVelCompatibilityON
                                    , SylaRio.Properties.Settings.Default.ApplicationTitle
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Information);
                            }
                            else
                            {
                                MessageBox.Show(MessageString.WarningTextEditingForLorveVelCompatibilityOFF
                                    , SylaRio.Properties.Settings.Default.ApplicationTitle
                                    , MessageBoxButtons.OK
                                    , MessageBoxIcon.Information);
                            }
                        }
                    }
                    // The general notification runs after every branch of the single-item path,
                    // even when the property did not change, for example clicking Top when the
                    // item is already Top.
                    OnPropertyValueChanged();
                }
                else //グループまたは複数データ
                {
                    //太字設定
                    if (sender == checkBoxFontBold)
                    {
                        // For a group or selection each checkbox maps to its own base-class
                        // notifier, which receives the new checked state.
                        OnPropertyValueFontBoldChanged(checkBoxFontBold.Checked);
                    }
                    //斜体設定
                    else if (sender == checkBoxFontItalic)
                    {
                        OnPropertyValueFontItalicChanged(checkBoxFontItalic.Checked);
                    }
                    //アンダーライン設定
                    else if (sender == checkBoxFontUnderLine)
                    {
                        OnPropertyValueFontUnderLineChanged(checkBoxFontUnderLine.Checked);
                    }
                    //固定／比例連動設定
                    else if (sender == checkBoxProportional)
                    {
                        OnPropertyValueFontProportionalChanged(checkBoxProportional.Checked);
                    }
                    //垂直位置合わせ設定(上揃え)
                    else if (sender == checkBoxJustifyTop)
                    {
                        // Alignment buttons pass a fixed alignment value instead of a checked
                        // state; with AutoCheck false their Checked would still show the old
                        // state.
                        OnPropertyValueVerticalAlignmentTypeChanged(VerticalAlignmentTypes.Top);
                    }
                    //垂直位置合わせ設定(中央割り)
                    else if (sender == checkBoxJustifyVerticalCenter)
                    {
                        OnPropertyValueVerticalAlignmentTypeChanged(VerticalAlignmentTypes.Middle);
                    }
                    //垂直位置合わせ設定(下割り)
                    else if (sender == checkBoxJustifyBottom)
                    {
                        OnPropertyValueVerticalAlignmentTypeChanged(VerticalAlignmentTypes.Bottom);
                    }
                    //ダンプ印刷時のみ印刷チェック
                    else if (sender == checkBoxPrintableOnlyWhenDump)
                    {
                        OnPropertyValueFontPrintableOnlyWhenDumpChanged(checkBoxPrintableOnlyWhenDump.Checked);
                    }
                    //矩形調整利用チェック
                    else if (sender == checkBoxUseRectangleAdjust)
                    {
                        OnPropertyValueFontUseRectangleAdjustChanged(checkBoxUseRectangleAdjust.Checked);
                    }
                    //KeyBoコマンド変換予定の数値文字を含むテキストフィールド
                    else if (sender == checkBoxTextEditingForLorveVelCompatibility)
                    {
                        OnPropertyValueTextEditingForLorveVelCompatibilityChanged(checkBoxTextEditingForLorveVelCompatibility.Checked);
                    }
                    // As in the single-item path, the general notification follows whichever
                    // branch ran, or runs alone if the sender matched none.
                    OnPropertyValueChanged();
                }
            }
            catch (Exception err)
            {
                // A setter exception is reported as a warning; properties already assigned before
                // it are not rolled back.
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値編集コントロールに入ったときのイベントハンドラです。
        /// 入力する前に編集テキスト全てを選択状態にする。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void NumericUpDown_Enter(object sender, EventArgs e)
        {
            try
            {
                NumericUpDown numUpDown = sender as NumericUpDown;
                if(numUpDown != null)
                {
                    // Selecting the whole text lets the first keystroke replace the value instead
                    // of inserting digits into it.
                    numUpDown.Select(0, numUpDown.Text.Length);   //全選択
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値編集コントロールがキーダウンしたときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void NumericUpDown_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys keyData = e.KeyData;
                // Escape discards what was typed by reloading every control from the current
                // object, not only the control that has focus.
                if (keyData == Keys.Escape)
                {
                    // LoadProperty raises mDataLoading, so the values it writes back into the
                    // controls are not treated as edits.
                    LoadProperty();
                    ((NumericUpDown)sender).Select();   //全選択
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 数値編集コントロールの値が変更したときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void NumericUpDown_ValueChanged(object sender, EventArgs e)
        {
            // Programmatic updates during LoadProperty are ignored here, as in the other handlers.
            if (mDataLoading)
            {
                return;
            }
            NumericUpDown numUpDown = sender as NumericUpDown;
            if (numUpDown == null)
            {
                return;
            }
            // Hidden controls are never validated or written back.
            if (!numUpDown.Visible)
            {
                return;
            }

            decimal retValue = 0;
            try
            {
                // MessageUtility is switched off for the duration of the check and switched on
                // again in finally, also when validation throws.
                MessageUtility.Enabled = false;

                // Writes the new value to the target; retValue receives the previous value before
                // any setter runs.
                ValidateNumericUpDown(numUpDown, out retValue);        //バリデーションの確認をする
            }
            catch (Exception err)
            {
                mNumericUpDownMessage.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxIcon.Warning, numUpDown, retValue);
                return;
            }
            finally
            {
                MessageUtility.Enabled = true;
            }
        }

        /// <summary>
        /// 数値編集コントロールのバリデーションが確認されたときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void NumericUpDown_Validating(object sender, CancelEventArgs e)
        {
            // Same guards as ValueChanged: loading, a sender that is not a NumericUpDown, and a
            // hidden control.
            if (mDataLoading)
            {
                return;
            }
            if (!(sender is NumericUpDown))
            {
                return;
            }
            NumericUpDown numUpDown = (NumericUpDown)sender;
            // Invisible controls are skipped so switching panels cannot trigger writes for
            // settings the user cannot see.
            if (!numUpDown.Visible)
            {
                return;
            }
            decimal retValue = 0;
            try
            {
                // The write done on ValueChanged is repeated, so a value typed without spinning is
                // applied when focus leaves the control.
                ValidateNumericUpDown(numUpDown, out retValue);        //バリデーションの確認をする
            }
            catch (Exception err)
            {
                // Cancelling keeps focus on the control. OK leaves the rejected value for further
                // editing.
                e.Cancel = true; //遷移を抑制する
                DialogResult result =MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                if (result == DialogResult.Cancel)
                {
                    // Choosing Cancel puts back the previous value. That raises ValueChanged,
                    // which writes the same previous value again.
                    numUpDown.Value = retValue;
                }
                numUpDown.Select();
            }
        }

        /// <summary>
        /// 数値編集コントロールのバリデーションを確認します。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        private void ValidateNumericUpDown(NumericUpDown sender, out decimal oldValue)
        {
            // oldValue stays 0 unless a branch below assigns it, so a sender matching no branch
            // reports 0.
            oldValue = 0;
            // CurrentObject has one of three shapes; the casts that do not match leave their
            // variables null.
            LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
            LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
            List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
            List<LayoutItem> targetItemsInItem = null;
            if (targetMultiItems != null)
            {
                // Groups inside the selection are expanded, so targetItemsInItem holds leaf layout
                // items only.
                targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
            }

            // With no recognized target nothing is written and oldValue stays 0.
            if (targetItem == null && targetGroup == null && targetItemsInItem == null)
            {
                return;
            }


            decimal value = sender.Value;

            //設定する文字列を1行に印刷できる文字数に変更
            if (sender == numericUpDownCharactersPerLine)
            {
                // For groups and selections the previous value comes from mOldCharsPerLineValue,
                // because the items may hold different values. The field is updated after the
                // notifier so the next edit compares against this one.
                if (targetGroup != null || targetItemsInItem != null)
                {
                    oldValue = mOldCharsPerLineValue;
                    // The cast drops any fraction; this control keeps its default of no decimal
                    // places, so the value is already whole.
                    OnPropertyCharsPerLineChanged((int)value);
                    mOldCharsPerLineValue = value;
                }
                else
                {
                    // A single item reports its own previous value, read before the setter runs,
                    // so a throwing setter still leaves the right oldValue.
                    oldValue = targetItem.CharsPerLine;
                    targetItem.CharsPerLine = (int)value;
                }
            }
            //設定する文字列の行送りピッチを変更
            else if (sender == numericUpDownLineSpace)
            {
                if (targetGroup != null || targetItemsInItem != null)
                {
                    oldValue = mOldLineFeedPitchValue;
                    OnPropertyLineFeedPitchChanged(value);
                    mOldLineFeedPitchValue = value;
                }
                else
                {
                    oldValue = targetItem.LineFeedPitchPt;
                    targetItem.LineFeedPitchPt = value;
                }
            }
            //高さ調整の値を変更
            else if (sender == numericUpDownRelativeValue)
            {
                // Groups receive the change as a difference rather than an absolute value. With
                // mOldRelativeValue 2.000 and a new entry of 2.500 the notifier gets 0.500, and
                // the field becomes 2.500.
                if (targetGroup != null || targetItemsInItem != null)
                {
                    // mOldRelativeValue is seeded by LoadProperty from the referenced item's
                    // position, so the first difference is measured from what the control showed.
                    oldValue = mOldRelativeValue;
                    OnPropertyRelativeValueChanged(value - oldValue);
                    mOldRelativeValue = value;
                }
                else
                {
                    // A single item stores the absolute value.
                    oldValue = targetItem.RelativeValue;
                    targetItem.RelativeValue = value;
                }
            }
            //最低印刷行数設定を変更
            else if (sender == numericUpDownMinimumNumberOfLines)
            {
                if (targetGroup != null || targetItemsInItem != null)
                {
                    oldValue = mOldMinimumNumberOfLinesValue;
                    OnPropertyMinimumNumberOfLinesChanged((int)value);
                    mOldMinimumNumberOfLinesValue = value;
                }
                else
                {
                    oldValue = targetItem.MinimumNumberOfLines;
                    targetItem.MinimumNumberOfLines = (int)value;
                }
            }
            //矩形調整利用チェック
            else if (sender == numericUpDownRectangleAdjust)
            {
                if (targetGroup != null || targetItemsInItem != null)
                {
                    oldValue = mOldRectangleAdjustValue;
                    OnPropertyRectangleAdjustChanged(value);
                    mOldRectangleAdjustValue = value;
                }
                else
                {
                    // The setter may store a value other than the one entered, so the control is
                    // set back to what the item kept. If that differs, ValueChanged fires again
                    // and writes that same value.
                    oldValue = targetItem.RectangleAdjust;

                    targetItem.RectangleAdjust = value;
                    //矩形調整がオーバーした場合があるため
                    numericUpDownRectangleAdjust.Value = targetItem.RectangleAdjust;
                }
            }

            // The general notification fires only when the entered value differs from the old one;
            // 20 before and 20 after sends nothing.
            if (oldValue != value)
            {
                OnPropertyValueChanged();
            }

        }


        /// <summary>
        /// 参照コンボボックスのアイテムが選択されたときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void comboBoxUnderlyingObject_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }
                LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
                LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
                List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
                List<LayoutItem> targetItemsInItem = null;
                if (targetMultiItems != null)
                {
                    targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
                }

                // Entries come from createComboboxList, whose first entry holds no item.
                DataComboBoxObject.cmbUnderlyingItem selectedObject =
                    comboBoxUnderlyingObject.SelectedItem as DataComboBoxObject.cmbUnderlyingItem;

                string name;
                // A null ItemValue marks that empty first entry and clears the reference.
                // Otherwise the display name is stored, matching LoadProperty, which looks the
                // item up by name.
                if (selectedObject.ItemValue != null)
                {
                    name = selectedObject.ItemDisp;
                }
                else
                {
                    name = null;
                }

                if (targetItem != null)
                {
                    string oldValue = targetItem.UnderlyingObject;
                    targetItem.UnderlyingObject = name;

                    // A single item notifies only when the stored name actually changed.
                    if (targetItem.UnderlyingObject != oldValue)
                    {
                        OnPropertyValueChanged();
                    }
                }
                else if (targetGroup != null || targetItemsInItem != null)
                {
                    // Groups and selections pass the name to their notifier and always send the
                    // general notification, without comparing against a previous name.
                    OnPropertyValueUnderlyingObjectChanged(name);
                    OnPropertyValueChanged();

                }
                else
                {
                    // Without a recognized target the controls are reloaded to match the data.
                    LoadProperty();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// 論理行送りコード、制御コマンドコンボボックスの文字列を取得できるキーを押したときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void comboBoxForcedLinefeedSymbol_KeyDown(object sender, KeyEventArgs e)
        {
            try
            {
                Keys keyData = e.KeyData;
                // Return calls the validation handler directly with a fresh argument object, so
                // the typed text is committed without leaving the combo; the Cancel flag it may
                // set is not read here.
                if (keyData == Keys.Return)
                {
                    if (sender == comboBoxForcedLinefeedSymbol)
                    {
                        //Enter時は、Validatedを呼んでもらわないといけないため 
                        comboBoxForcedLinefeedSymbol_Validating(sender, new CancelEventArgs());
                    }
                }
                else if (keyData == Keys.Escape)
                {
                    // Escape reloads every control from the data, dropping the typed text.
                    LoadProperty();
                    ((ComboBox)sender).Select();   //全選択
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }


        /// <summary>
        /// 論理行送りコード、制御コマンドコンボボックスの項目を選択した時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void comboBoxForcedLinefeedSymbol_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }
                LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
                LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
                List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
                List<LayoutItem> targetItemsInItem = null;
                if (targetMultiItems != null)
                {
                    targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
                }

                // Only string entries are used; a null or non-string selection reloads the
                // controls instead.
                string value = comboBoxForcedLinefeedSymbol.SelectedItem as string;
                if (value == null)
                {
                    LoadProperty();
                }
                else if (targetItem != null)
                {
                    // Notifies only when the setter actually changed the stored string.
                    string oldValue = targetItem.LineFeedString;
                    targetItem.LineFeedString = value;
                    if (targetItem.LineFeedString != oldValue)
                    {
                        OnPropertyValueChanged();
                    }
                }
                else if (targetGroup != null || targetItemsInItem != null)
                {
                    // The previous group value is saved before the field is overwritten, so the
                    // comparison below uses the value from before this selection.
                    string backupOldValue = mOldLineFeedStringValue;

                    OnPropertyValueLineFeedStringChanged(value);
                    mOldLineFeedStringValue = value;

                    // Choosing the string that was already common to all items sends no general
                    // notification, although the notifier above has already run.
                    if (value != backupOldValue)
                    {
                        OnPropertyValueChanged();
                    }
                }
                else
                {
                    LoadProperty();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 論理行送りコード、制御コマンドコンボボックスのバリデーションが確認されたときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void comboBoxForcedLinefeedSymbol_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
                LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
                List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
                List<LayoutItem> targetItemsInItem = null;
                if (targetMultiItems != null)
                {
                    targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
                }

                // Reads Text rather than SelectedItem, because the combo also accepts a typed
                // string that is not in its list.
                string value = comboBoxForcedLinefeedSymbol.Text;
                if (value == null)
                {
                    LoadProperty();
                }
                else
                {

                    try
                    {

                        if (targetItem != null)
                        {
                            // For a single item the current string is saved into
                            // mOldLineFeedStringValue first, so the Cancel choice below can
                            // restore it if the setter throws.
                            mOldLineFeedStringValue = targetItem.LineFeedString;
                            targetItem.LineFeedString = comboBoxForcedLinefeedSymbol.Text;
                            if (targetItem.LineFeedString != mOldLineFeedStringValue)
                            {
                                OnPropertyValueChanged();
                            }
                        }
                        else if (targetGroup != null || targetItemsInItem != null)
                        {
                            // For groups the comparison uses mOldLineFeedStringValue as left by
                            // LoadProperty or by the last list selection; this handler does not
                            // update it.
                            OnPropertyValueLineFeedStringChanged(value);

                            if (value != mOldLineFeedStringValue)
                            {
                                OnPropertyValueChanged();
                            }
                        }
                        else
                        {
                            LoadProperty();
                        }

                    }
                    catch (Exception err)
                    {
                        // A rejected string keeps focus in the combo. OK leaves the text for
                        // correction.
                        e.Cancel = true; //遷移を抑制する

                        DialogResult result = MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                        if (result == DialogResult.Cancel)
                        {
                            // Cancel writes the saved string back; for a single item that is the
                            // value read just before the failing setter.
                            comboBoxForcedLinefeedSymbol.Text = mOldLineFeedStringValue;
                        }
                        comboBoxForcedLinefeedSymbol.SelectAll();
                    }
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// テキストボックスに入ったときのイベントハンドラです。
        /// 入力する前に編集テキスト全てを選択状態にする。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void TextBox_Enter(object sender, EventArgs e)
        {
            try
            {
                TextBox box = sender as TextBox;
                if (box != null)
                {
                    // Selects all so typing replaces the whole list of characters.
                    box.SelectAll();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// 折り返しコードリストのバリデーションが確認されたときのイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void textBoxLinefeedableSymbol_Validating(object sender, CancelEventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }

                LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
                LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
                List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
                List<LayoutItem> targetItemsInItem = null;
                if (targetMultiItems != null)
                {
                    targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
                }

                try
                {
                    if (targetItem != null)
                    {
                        // The old list is saved so Cancel can restore it if the setter rejects the
                        // text.
                        mOldLineFeedableCharsValue = targetItem.LineFeedableChars;
                        targetItem.LineFeedableChars = textBoxLinefeedableSymbol.Text;
                        // The general notification follows every successful write here, whether or
                        // not the text changed.
                        OnPropertyValueChanged();

                    }
                    else if (targetGroup != null || targetItemsInItem != null)
                    {
                        // Groups and selections get the raw text. Their rollback value is the
                        // common list LoadProperty stored, or empty when the items differed.
                        OnPropertyValueLineFeedableCharsChanged(textBoxLinefeedableSymbol.Text);
                        OnPropertyValueChanged();
                    }
                }
                catch (Exception err)
                {
                    e.Cancel = true; //遷移を抑制する

                    DialogResult result = MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OKCancel, MessageBoxIcon.Warning);
                    if (result == DialogResult.Cancel)
                    {
                        // Cancel writes the saved list back into the box. Focus stays there
                        // because e.Cancel is set.
                        textBoxLinefeedableSymbol.Text = mOldLineFeedableCharsValue;
                    }
                    textBoxLinefeedableSymbol.SelectAll();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }

        }

        /// <summary>
        /// OKボタンがクリックされた時のイベントハンドラです。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void buttonClose_Click(object sender, EventArgs e)
        {
            try
            {
                // Closing needs no commit step, since each control writes its value when changed
                // or validated.
                Close();
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        #endregion

        #region ビューへプロパティを反映

        /// <summary>
        /// ビューへプロパティを反映します。
        /// </summary>
        public override void LoadProperty()
        {
            //反映中であることを記録する
            mDataLoading = true;
            // mDataLoading is set before try and cleared in finally, so the handlers work again
            // even if reading the data throws partway.
            try
            {
                // For a recognized CurrentObject exactly one of these casts succeeds; the
                // selection list is flattened through its groups.
                LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
                LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
                List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
                List<LayoutItem> targetItemsInItem = null;
                if (targetMultiItems != null)
                {
                    targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
                }

                if (targetItem != null)
                {
                    //Textの情報部分
                    if (targetItem.FontVertical)
                    {
                        checkBoxJustifyTop.Image = Resources.ToolAlignmentTopV;
                        checkBoxJustifyVerticalCenter.Image = Resources.ToolAlignmentMiddleV;
                        checkBoxJustifyBottom.Image = Resources.ToolAlignmentBottomV;

                        toolTip.SetToolTip(checkBoxJustifyTop, mToolTipJustifyTopV);
                        toolTip.SetToolTip(checkBoxJustifyVerticalCenter, mToolTipJustifyVerticalCenterV);
                        toolTip.SetToolTip(checkBoxJustifyBottom, mToolTipJustifyBottomV);
                    }
                    else
                    {
                        checkBoxJustifyTop.Image = Resources.ToolAlignmentTop;
                        checkBoxJustifyVerticalCenter.Image = Resources.ToolAlignmentMiddle;
                        checkBoxJustifyBottom.Image = Resources.ToolAlignmentBottom;

                        toolTip.SetToolTip(checkBoxJustifyTop, mToolTipJustifyTop);
                        toolTip.SetToolTip(checkBoxJustifyVerticalCenter, mToolTipJustifyVerticalCenter);
                        toolTip.SetToolTip(checkBoxJustifyBottom, mToolTipJustifyBottom);
                    }

                    //太字
                    CheckBoxImageTypeSet(checkBoxFontBold);
                    //斜体
                    CheckBoxImageTypeSet(checkBoxFontItalic);
                    //アンダーライン
                    CheckBoxImageTypeSet(checkBoxFontUnderLine);
                    //固定／比例連動
                    CheckBoxImageTypeSet(checkBoxProportional);
                    //垂直位置合わせ設定(上揃え)
                    CheckBoxImageTypeSet(checkBoxJustifyTop);
                    //垂直位置合わせ設定(中央揃え)
                    CheckBoxImageTypeSet(checkBoxJustifyVerticalCenter);
                    //垂直位置合わせ設定(下揃え)
                    CheckBoxImageTypeSet(checkBoxJustifyBottom);

                    //太字
                    checkBoxFontBold.Enabled = targetItem.IsEnabledBold;
                    // Enabled comes from the item's IsEnabled... flag and Checked from the stored
                    // value. Setting Checked in code raises no Click, and mDataLoading guards the
                    // handlers as well.
                    checkBoxFontBold.Checked = targetItem.Bold;
                    //斜体
                    checkBoxFontItalic.Enabled = targetItem.IsEnabledItalic;
                    checkBoxFontItalic.Checked = targetItem.Italic;
                    //アンダーライン
                    checkBoxFontUnderLine.Enabled = targetItem.IsEnabledUnderline;
                    checkBoxFontUnderLine.Checked = targetItem.Underline;
                    //固定／比例連動設定
                    checkBoxProportional.Enabled = targetItem.IsEnabledProportional;
                    checkBoxProportional.Checked = targetItem.Proportional;
                    //垂直位置合わせ設定
                    checkBoxJustifyTop.Enabled = targetItem.IsEnabledVerticalAlignment;
                    checkBoxJustifyVerticalCenter.Enabled = targetItem.IsEnabledVerticalAlignment;
                    checkBoxJustifyBottom.Enabled = targetItem.IsEnabledVerticalAlignment;
                    // Exactly one alignment button is checked for Top, Middle or Bottom; any other
                    // alignment value leaves all three unchecked.
                    if (targetItem.VerticalAlignment == VerticalAlignmentTypes.Top)
                    {
                        checkBoxJustifyTop.Checked = true;
                        checkBoxJustifyVerticalCenter.Checked = false;
                        checkBoxJustifyBottom.Checked = false;
                    }
                    else if (targetItem.VerticalAlignment == VerticalAlignmentTypes.Middle)
                    {
                        checkBoxJustifyTop.Checked = false;
                        checkBoxJustifyVerticalCenter.Checked = true;
                        checkBoxJustifyBottom.Checked = false;
                    }
                    else if (targetItem.VerticalAlignment == VerticalAlignmentTypes.Bottom)
                    {
                        checkBoxJustifyTop.Checked = false;
                        checkBoxJustifyVerticalCenter.Checked = false;
                        checkBoxJustifyBottom.Checked = true;
                    }
                    else
                    {
                        checkBoxJustifyTop.Checked = false;
                        checkBoxJustifyVerticalCenter.Checked = false;
                        checkBoxJustifyBottom.Checked = false;
                    }

                    //行送り方法
                    comboBoxLineFeedType.Enabled = targetItem.IsEnabledLineFeedType;
                    // The combo is refilled on every load with the converter's display strings for
                    // Pz and CharacterWrap. The current value is selected by string equality, and
                    // the selection handler converts the string back.
                    LineFeedTypesConverter convLineFeedType =
                            new LineFeedTypesConverter(typeof(LineFeedTypesConverter));
                    comboBoxLineFeedType.Items.Clear();
                    comboBoxLineFeedType.Items.Add(convLineFeedType.ConvertToString(LineFeedTypes.Pz));
                    comboBoxLineFeedType.Items.Add(convLineFeedType.ConvertToString(LineFeedTypes.CharacterWrap));
                    comboBoxLineFeedType.SelectedItem = convLineFeedType.ConvertToString(targetItem.LineFeedType);

                    //1行に印刷できる文字数
                    numericUpDownCharactersPerLine.Enabled = targetItem.IsEnabledCharsPerLine;
                    decimal valueCharactersPerLine = targetItem.CharsPerLine;
                    // Minimum and Maximum are widened to include the stored value so that
                    // assigning Value cannot fall outside the range. With limits 1 to 100 and a
                    // stored 120, Maximum becomes 120.
                    numericUpDownCharactersPerLine.Minimum = Math.Min(targetItem.CharsPerLineMin, valueCharactersPerLine);
                    numericUpDownCharactersPerLine.Maximum = Math.Max(targetItem.CharsPerLineMax, valueCharactersPerLine);
                    numericUpDownCharactersPerLine.Value = valueCharactersPerLine;

                    //行送りピッチ
                    numericUpDownLineSpace.Enabled = targetItem.IsEnabledLineFeedPitch;
                    decimal valueLineFeedPitch = targetItem.LineFeedPitchPt;
                    // Same widening for the line feed pitch, which the control shows with one
                    // decimal place.
                    numericUpDownLineSpace.Minimum = Math.Min(targetItem.LineFeedPitchPtMin, valueLineFeedPitch);
                    numericUpDownLineSpace.Maximum = Math.Max(targetItem.LineFeedPitchPtMax, valueLineFeedPitch);
                    numericUpDownLineSpace.Value = valueLineFeedPitch;

                    //改行を行う制御文字列
                    comboBoxForcedLinefeedSymbol.Enabled = targetItem.IsEnabledLineFeedString;
                    // The helper fills the editable combo from the item's LineFeedString property
                    // and selects the current string.
                    ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxForcedLinefeedSymbol, targetItem, "LineFeedString", this.Site, targetItem.LineFeedString, false);

                    //折り返し可能コードリスト
                    textBoxLinefeedableSymbol.Enabled = targetItem.IsEnabledLineFeedableChars;
                    textBoxLinefeedableSymbol.Text = targetItem.LineFeedableChars;

                    //矩形調整利用チェック
                    checkBoxUseRectangleAdjust.Enabled = targetItem.IsEnabledUseRectangleAdjust;
                    checkBoxUseRectangleAdjust.Checked = targetItem.UseRectangleAdjust;

                    //印刷の単位
                    PrinterInfo printerInfo = targetItem.ProjectFinder.PrinterInfo;

                    MeasureTypes unit;
                    if (printerInfo == null)
                    {
                        unit = MeasureTypes.Dot;
                    }
                    else
                    {
                        unit = LibraryConfiguration.Default.UnitOfLength;
                    }

                    // Decimal places, spin step and unit label for rectangle adjust all follow
                    // from that one unit.
                    int decimalPlaces = LayoutSettings.GetDecimalPlacesOfRectangleAdjust(unit);
                    decimal increment = PropertyDataWindow.GetIncrementOfLength(unit);
                    string unitDisp = LayoutSettings.GetUnitStringOfLength(unit);

                    numericUpDownRectangleAdjust.Increment = increment;
                    labelWidthUnit.Text = unitDisp;

                    numericUpDownRectangleAdjust.Enabled = targetItem.IsEnabledRectangleAdjust;
                    decimal valueRectangleAdjust = targetItem.RectangleAdjust;
                    // The range is widened to include the stored value. DecimalPlaces is set
                    // before Value so the value is displayed with the unit's precision.
                    numericUpDownRectangleAdjust.Minimum = Math.Min(targetItem.RectangleAdjustMin, valueRectangleAdjust);
                    numericUpDownRectangleAdjust.Maximum = Math.Max(targetItem.RectangleAdjustMax, valueRectangleAdjust);
                    numericUpDownRectangleAdjust.DecimalPlaces = decimalPlaces;
                    numericUpDownRectangleAdjust.Value = valueRectangleAdjust;


                    numericUpDownMinimumNumberOfLines.Enabled = targetItem.IsEnabledMinimumNumberOfLines;
                    decimal valueMinimumNumberOfLines = targetItem.MinimumNumberOfLines;
                    // The minimum line count takes its range from CharsPerLineMin and
                    // CharsPerLineMax, widened to include the stored count.
                    numericUpDownMinimumNumberOfLines.Minimum = Math.Min(targetItem.CharsPerLineMin, valueMinimumNumberOfLines);
                    numericUpDownMinimumNumberOfLines.Maximum = Math.Max(targetItem.CharsPerLineMax, valueMinimumNumberOfLines);
                    numericUpDownMinimumNumberOfLines.Value = valueMinimumNumberOfLines;

                    //ダンプ印刷時のみ印刷チェック
                    checkBoxPrintableOnlyWhenDump.Enabled = targetItem.IsEnabledPrintableOnlyWhenDump;
                    checkBoxPrintableOnlyWhenDump.Checked = targetItem.PrintableOnlyWhenDump;

                    checkBoxTextEditingForLorveVelCompatibility.Enabled = targetItem.IsEnabledTextEditingForLorveVelCompatibility;
                    checkBoxTextEditingForLorveVelCompatibility.Checked = targetItem.TextEditingForLorveVelCompatibility;


                    //----可変ラベル
                    bool in_group = false;
                    // The item counts as grouped if any group known to its LayoutFinder contains
                    // it; the loop goes through all groups and does not stop at the first match.
                    foreach (LayoutGroup group in targetItem.LayoutFinder.Groups)
                    {
                        if (group.AllLayoutItems.Contains(targetItem))
                        {
                            in_group = true;
                        }
                    }

                    //可変ラベルの使用条件
                    bool variebleEnable = targetItem.Settings.IsEnabledVariableLabel && !in_group;
                    labelUnderlyingObject.Enabled = variebleEnable;
                    comboBoxUnderlyingObject.Enabled = variebleEnable;

                    // The edited item goes into the list so createComboboxList leaves it out of
                    // its own reference choices. A grouped item leaves the list empty, but the
                    // combo is disabled then anyway.
                    List<LayoutItem> items = new List<LayoutItem>();
                    if (!in_group)
                    {
                        items.Add(targetItem);
                    }

                    LayoutItem selectedItem = null;
                    if (variebleEnable)
                    {
                        createComboboxList(items, comboBoxUnderlyingObject);

                        // The stored reference is a name. It is resolved to an item and selected
                        // through the combo's ValueMember; when the name is not found, index 0,
                        // the empty entry, is selected.
                        selectedItem = targetItem.LayoutFinder.GetLayoutItem(targetItem.UnderlyingObject);
                        if (selectedItem != null)
                        {
                            comboBoxUnderlyingObject.SelectedValue = selectedItem;
                        }
                        else
                        {
                            comboBoxUnderlyingObject.SelectedIndex = 0;
                        }
                    }

                    //常時表示可能設定
                    numericUpDownRelativeValue.Maximum = targetItem.ConvertMeasureTypeFromDot(targetItem.YDotMax, MeasureTypes.Mm);
                    numericUpDownRelativeValue.Minimum = targetItem.ConvertMeasureTypeFromDot(targetItem.YDotMin, MeasureTypes.Mm);

                    // Height adjustment is editable only when a reference item was found and
                    // variable labels are allowed.
                    var variableSelected = selectedItem != null ? true : false;

                    //  高さ調整
                    labelRelativeValue.Enabled = variableSelected && variebleEnable;       //----可変ラベル
                    numericUpDownRelativeValue.Enabled = variableSelected && variebleEnable;       //----可変ラベル
                    labelRelativeValueUnit.Enabled = variableSelected && variebleEnable;      //----可変ラベル

                    decimal mmToAlign = targetItem.RelativeValue;

                    if (variableSelected)     //----可変ラベル
                    {

                        if (variebleEnable)       //----可変ラベル
                        {
                            // Rounded to three places, matching the control's DecimalPlaces;
                            // 1.2345 becomes 1.235 because midpoints round away from zero. Without
                            // a reference the control keeps whatever value it had.
                            numericUpDownRelativeValue.Value = Math.Round(mmToAlign, 3, MidpointRounding.AwayFromZero);
                        }
                    }
                }
                else
                {
                    // For a group or selection, each control shows values combined over all
                    // contained items. selectedFont keeps only fields whose font name is editable.
                    IList<LayoutItem> selectedLayoutItems = new List<LayoutItem>();
                    IList<LayoutItemField> selectedFont = null;
                    //複数選択
                    if (targetItemsInItem != null)
                    {
                        selectedFont = GetSelectedFieldsHavingFont(targetItemsInItem);
                        selectedLayoutItems = targetItemsInItem;
                    }
                    //グループ編集
                    else if (targetGroup != null)
                    {
                        selectedFont = GetSelectedFieldsHavingFont(targetGroup.AllLayoutItems);
                        selectedLayoutItems = targetGroup.AllLayoutItems;
                    }


                    if (selectedFont != null && selectedFont.Count > 0)
                    {
                        //グループ編集
                        List<LayoutItemGraphic> selectedGraphic = new List<LayoutItemGraphic>();
                        // Graphics count for alignment only when they allow horizontal or vertical
                        // alignment.
                        foreach (LayoutItem item in selectedLayoutItems)
                        {
                            LayoutItemGraphic graphic = item as LayoutItemGraphic;
                            if (graphic != null)
                            {
                                if (graphic.IsEnabledHorizontalAlignment || graphic.IsEnabledVerticalAlignment)
                                {
                                    selectedGraphic.Add(graphic);
                                }
                            }
                        }

                        // Each flag starts true when at least one font field exists and is ANDed
                        // over every field, so a box is enabled or checked only if all agree.
                        // Bold, bold and not bold gives an unchecked Bold.
                        bool isEnabledBold = selectedFont.Count > 0;
                        bool isEnabledItalic = selectedFont.Count > 0;
                        bool isEnabledUnderline = selectedFont.Count > 0;
                        bool isEnabledProportional = selectedFont.Count > 0;

                        bool valueBold = selectedFont.Count > 0;
                        bool valueItalic = selectedFont.Count > 0;
                        bool valueUnderline = selectedFont.Count > 0;
                        bool valueProportional = selectedFont.Count > 0;

                        bool isEnabledFontVertical = selectedFont.Count > 0;

                        foreach (LayoutItemField item in selectedFont)
                        {
                            isEnabledBold = isEnabledBold && item.IsEnabledBold;
                            valueBold = valueBold && item.Bold;
                            isEnabledItalic = isEnabledItalic && item.IsEnabledItalic;
                            valueItalic = valueItalic && item.Italic;
                            isEnabledUnderline = isEnabledUnderline && item.IsEnabledUnderline;
                            valueUnderline = valueUnderline && item.Underline;

                            isEnabledFontVertical = isEnabledFontVertical && item.FontVertical;

                            isEnabledProportional = isEnabledProportional && item.IsEnabledProportional;
                            valueProportional = valueProportional && item.Proportional;
                        }

                        // isEnabledFontAdjustment records that some field has a vertical font.
                        // isEnabledFontAdjustment2 records that some field is horizontal or that a
                        // graphic is included.
                        bool isEnabledFontAdjustment = false; //フィールドを横で1つでも選択が含まれていればには縦調整なし
                        bool isEnabledFontAdjustment2 = false;

                        bool isEnabledHorizontalAlignment = selectedFont.Count + selectedGraphic.Count > 0;

                        bool isEnabledHorizontalAlignmentLeft = selectedFont.Count + selectedGraphic.Count > 0;
                        bool isEnabledHorizontalAlignmentCenter = selectedFont.Count + selectedGraphic.Count > 0;
                        bool isEnabledHorizontalAlignmentRight = selectedFont.Count + selectedGraphic.Count > 0;
                        bool isEnabledHorizontalAlignmentEven = selectedFont.Count + selectedGraphic.Count > 0;

                        bool isEnabledVerticalAlignmentTop = selectedFont.Count + selectedGraphic.Count > 0;
                        bool isEnabledVerticalAlignmentCenter = selectedFont.Count + selectedGraphic.Count > 0;
                        bool isEnabledVerticalAlignmentBottom = selectedFont.Count + selectedGraphic.Count > 0;

                        bool checkedVerticalAlignmentTop = selectedFont.Count + selectedGraphic.Count > 0;
                        bool checkedVerticalAlignmentCenter = selectedFont.Count + selectedGraphic.Count > 0;
                        bool checkedVerticalAlignmentBottom = selectedFont.Count + selectedGraphic.Count > 0;

                        foreach (LayoutItemField item in selectedFont)
                        {
                            if (item.FontVertical)
                            {
                                isEnabledFontAdjustment = true;
                            }
                            else
                            {
                                isEnabledFontAdjustment2 = true;

                            }

                            bool enabledHorizontalAlignment = item.IsEnabledHorizontalAlignment;
                            isEnabledHorizontalAlignmentLeft = isEnabledHorizontalAlignmentLeft && enabledHorizontalAlignment && item.IsEnabledHorizontalAlignmentForGuiLeft;
                            isEnabledHorizontalAlignmentCenter = isEnabledHorizontalAlignmentCenter && enabledHorizontalAlignment && item.IsEnabledHorizontalAlignmentForGuiCenter;
                            isEnabledHorizontalAlignmentRight = isEnabledHorizontalAlignmentRight && enabledHorizontalAlignment && item.IsEnabledHorizontalAlignmentForGuiRight;
                            isEnabledHorizontalAlignmentEven = isEnabledHorizontalAlignmentEven && enabledHorizontalAlignment && item.IsEnabledHorizontalAlignmentForGuiEven;

                            HorizontalAlignmentTypes value = item.HorizontalAlignment;

                            bool enabledVerticalAlignment = item.IsEnabledVerticalAlignment;
                            isEnabledVerticalAlignmentTop = isEnabledVerticalAlignmentTop && enabledVerticalAlignment;
                            isEnabledVerticalAlignmentCenter = isEnabledVerticalAlignmentCenter && enabledVerticalAlignment;
                            isEnabledVerticalAlignmentBottom = isEnabledVerticalAlignmentBottom && enabledVerticalAlignment;

                            VerticalAlignmentTypes verticalValue = item.VerticalAlignment;
                            // An alignment button stays checked only if every field and graphic
                            // allows vertical alignment and holds that value. Two fields at Top
                            // and one graphic at Middle leave all three unchecked.
                            checkedVerticalAlignmentTop = checkedVerticalAlignmentTop && enabledVerticalAlignment && verticalValue == VerticalAlignmentTypes.Top;
                            checkedVerticalAlignmentCenter = checkedVerticalAlignmentCenter && enabledVerticalAlignment && verticalValue == VerticalAlignmentTypes.Middle;
                            checkedVerticalAlignmentBottom = checkedVerticalAlignmentBottom && enabledVerticalAlignment && verticalValue == VerticalAlignmentTypes.Bottom;

                        }

                        foreach (LayoutItemGraphic graphic in selectedGraphic)
                        {
                            isEnabledFontAdjustment2 = true;
                            bool enabledHorizontalAlignment = graphic.IsEnabledHorizontalAlignment;
                            isEnabledHorizontalAlignmentLeft = isEnabledHorizontalAlignmentLeft && enabledHorizontalAlignment;
                            isEnabledHorizontalAlignmentCenter = isEnabledHorizontalAlignmentCenter && enabledHorizontalAlignment;
                            isEnabledHorizontalAlignmentRight = isEnabledHorizontalAlignmentRight && enabledHorizontalAlignment;
                            isEnabledHorizontalAlignmentEven = false; //スケールストレッチないため

                            HorizontalAlignmentTypes value = graphic.HorizontalAlignment;

                            bool enabledVerticalAlignment = graphic.IsEnabledVerticalAlignment;
                            isEnabledVerticalAlignmentTop = isEnabledVerticalAlignmentTop && enabledVerticalAlignment;
                            isEnabledVerticalAlignmentCenter = isEnabledVerticalAlignmentCenter && enabledVerticalAlignment;
                            isEnabledVerticalAlignmentBottom = isEnabledVerticalAlignmentBottom && enabledVerticalAlignment;

                            VerticalAlignmentTypes verticalValue = graphic.VerticalAlignment;
                            checkedVerticalAlignmentTop = checkedVerticalAlignmentTop && enabledVerticalAlignment && verticalValue == VerticalAlignmentTypes.Top;
                            checkedVerticalAlignmentCenter = checkedVerticalAlignmentCenter && enabledVerticalAlignment && verticalValue == VerticalAlignmentTypes.Middle;
                            checkedVerticalAlignmentBottom = checkedVerticalAlignmentBottom && enabledVerticalAlignment && verticalValue == VerticalAlignmentTypes.Bottom;
                        }

                        //灰色の画像で縦調整ボタンにするため
                        if (isEnabledFontAdjustment)
                        {
                            if (isEnabledFontAdjustment2)
                            {
                                isEnabledHorizontalAlignmentLeft = false;
                                isEnabledHorizontalAlignmentCenter = false;
                                isEnabledHorizontalAlignmentRight = false;
                                isEnabledHorizontalAlignmentEven = false;
                                isEnabledVerticalAlignmentTop = false;
                                isEnabledVerticalAlignmentCenter = false;
                                isEnabledVerticalAlignmentBottom = false;
                            }
                        }

                        // The buttons switch to the V images and tooltips only when every font
                        // field is vertical and no graphic is involved.
                        if (isEnabledFontAdjustment && !isEnabledFontAdjustment2)
                        {
                            //この時点でデータの利用状態を判断し、縦調整画像を不可の画像にする
                            checkBoxJustifyTop.Image = Resources.ToolAlignmentTopV;
                            checkBoxJustifyVerticalCenter.Image = Resources.ToolAlignmentMiddleV;
                            checkBoxJustifyBottom.Image = Resources.ToolAlignmentBottomV;
                            toolTip.SetToolTip(checkBoxJustifyTop, mToolTipJustifyTopV);
                            toolTip.SetToolTip(checkBoxJustifyVerticalCenter, mToolTipJustifyVerticalCenterV);
                            toolTip.SetToolTip(checkBoxJustifyBottom, mToolTipJustifyBottomV);

                        }
                        else
                        {
                            checkBoxJustifyTop.Image = Resources.ToolAlignmentTop;
                            checkBoxJustifyVerticalCenter.Image = Resources.ToolAlignmentMiddle;
                            checkBoxJustifyBottom.Image = Resources.ToolAlignmentBottom;
                            toolTip.SetToolTip(checkBoxJustifyTop, mToolTipJustifyTop);
                            toolTip.SetToolTip(checkBoxJustifyVerticalCenter, mToolTipJustifyVerticalCenter);
                            toolTip.SetToolTip(checkBoxJustifyBottom, mToolTipJustifyBottom);
                        }

                        //テキスト情報

                        //太字
                        CheckBoxImageTypeSet(checkBoxFontBold);
                        //斜体
                        CheckBoxImageTypeSet(checkBoxFontItalic);
                        //アンダーライン
                        CheckBoxImageTypeSet(checkBoxFontUnderLine);
                        //固定／比例連動
                        CheckBoxImageTypeSet(checkBoxProportional);
                        //垂直位置合わせ設定(上揃え)
                        CheckBoxImageTypeSet(checkBoxJustifyTop);
                        //垂直位置合わせ設定(中央揃え)
                        CheckBoxImageTypeSet(checkBoxJustifyVerticalCenter);
                        //垂直位置合わせ設定(下揃え)
                        CheckBoxImageTypeSet(checkBoxJustifyBottom);

                        //太字
                        checkBoxFontBold.Enabled = isEnabledBold;
                        // Enabled and Checked come from the combined flags computed above.
                        checkBoxFontBold.Checked = valueBold;
                        //斜体
                        checkBoxFontItalic.Enabled = isEnabledItalic;
                        checkBoxFontItalic.Checked = valueItalic;
                        //アンダーライン
                        checkBoxFontUnderLine.Enabled = isEnabledUnderline;
                        checkBoxFontUnderLine.Checked = valueUnderline;

                        //固定／比例連動設定
                        checkBoxProportional.Enabled = isEnabledProportional;
                        checkBoxProportional.Checked = valueProportional;
                        //垂直位置合わせ
                        checkBoxJustifyTop.Enabled = isEnabledVerticalAlignmentTop;
                        checkBoxJustifyTop.Checked = checkedVerticalAlignmentTop;
                        checkBoxJustifyVerticalCenter.Enabled = isEnabledVerticalAlignmentCenter;
                        checkBoxJustifyVerticalCenter.Checked = checkedVerticalAlignmentCenter;
                        checkBoxJustifyBottom.Enabled = isEnabledVerticalAlignmentBottom;
                        checkBoxJustifyBottom.Checked = checkedVerticalAlignmentBottom;

                    }
                    else
                    {
                        // With no editable font field the style and alignment buttons are
                        // disabled, and their Checked states are left as they were.
                        checkBoxFontBold.Enabled = false;
                        checkBoxFontItalic.Enabled = false;
                        checkBoxFontUnderLine.Enabled = false;
                        checkBoxProportional.Enabled = false;
                        checkBoxJustifyTop.Enabled = false;
                        checkBoxJustifyVerticalCenter.Enabled = false;
                        checkBoxJustifyBottom.Enabled = false;

                    }


                    //----可変ラベル


                    List<LayoutItem> items = new List<LayoutItem>();
                    // Collects each distinct non-empty reference name among the items selected
                    // directly.
                    List<string> underlyingObjects = new List<string>();   //----可変ラベル
                    //複数選択のみ
                    if (targetItemsInItem != null && targetMultiItems != null)
                    {
                        // Only a multi-selection fills this list, and only with items selected
                        // directly, not inside groups. For a group edit it stays empty and the
                        // reference combo is disabled.
                        items = GetSelectedLayoutItemsWithoutGroupInItem(targetMultiItems);
                    }

                    // The reference is editable only when at least one such item exists.
                    bool variebleEnable = items.Count > 0;
                    List<decimal> height_adjustment_values = new List<decimal>();
                    foreach (LayoutItem item in items)
                    {
                        variebleEnable = variebleEnable ? true : false;

                        if (variebleEnable)
                        {
                            string underlyingObject = item.UnderlyingObject;
                            if (!string.IsNullOrEmpty(underlyingObject) && !underlyingObjects.Contains(underlyingObject))  //----可変ラベル
                            {
                                underlyingObjects.Add(underlyingObject);            //----可変ラベル
                            }
                            if (!height_adjustment_values.Contains(item.RelativeValue))
                            {
                                height_adjustment_values.Add(item.RelativeValue);
                            }

                        }
                    }

                    bool in_group = false;
                    if (items != null && items.Count > 0)
                    {
                        // in_group takes the first item's Settings.IsEnabledVariableLabel, which
                        // the next line also requires.
                        in_group = items[0].Settings.IsEnabledVariableLabel;
                    }

                    variebleEnable = variebleEnable && variebleEnable && in_group;
                    bool rigiestrationForCopy = variebleEnable;
                    labelUnderlyingObject.Enabled = variebleEnable;
                    comboBoxUnderlyingObject.Enabled = variebleEnable;

                    string underlyingObjectName = null;    //----可変ラベル
                    LayoutItem selectedItem = null;        //----可変ラベル
                    LayoutItemFinder layoutFinder = null;
                    ProjectItemFinder projectFinder = null;

                    if (items.Count > 0)
                    {
                        layoutFinder = items[0].LayoutFinder;
                        projectFinder = items[0].ProjectFinder;
                    }

                    if (variebleEnable)
                    {
                        // A single common name is preselected. Items without a reference do not
                        // count, so the names A and empty still select A.
                        if (underlyingObjects.Count == 1)
                        {
                            underlyingObjectName = underlyingObjects[0];
                        }

                        createComboboxList(items, comboBoxUnderlyingObject);

                        selectedItem = layoutFinder.GetLayoutItem(underlyingObjectName);
                        if (selectedItem != null)
                        {
                            comboBoxUnderlyingObject.SelectedValue = selectedItem;
                        }
                        else
                        {
                            // An unresolved name gives index -1 (blank) when the items named
                            // several different references, such as A and B, and index 0, the
                            // empty entry, otherwise.
                            comboBoxUnderlyingObject.SelectedIndex = underlyingObjects.Count > 1 ? -1 : 0;
                        }

                    }
                    else
                    {
                        // When the reference cannot be edited, the combo is emptied and its text
                        // blanked.
                        comboBoxUnderlyingObject.Items.Clear();
                        comboBoxUnderlyingObject.SelectedItem = null;
                        comboBoxUnderlyingObject.Text = string.Empty;

                    }
                    // The relative value is editable only if a common reference item was resolved.
                    variebleEnable = variebleEnable && (selectedItem != null) ? true : false;   //----可変ラベル
                    //常時表示可能設定

                    numericUpDownRelativeValue.Enabled = variebleEnable;
                    
                    if (variebleEnable && projectFinder != null)
                    {
                        if(selectedItem != null)
                        {
                        // The range comes from the referenced item's dot limits, converted to
                        // millimetres.
                        numericUpDownRelativeValue.Maximum = selectedItem.ConvertMeasureTypeFromDot(selectedItem.YDotMax, MeasureTypes.Mm);
                        numericUpDownRelativeValue.Minimum = selectedItem.ConvertMeasureTypeFromDot(selectedItem.YDotMin, MeasureTypes.Mm);

                        PrinterBasicInfo printerBasic = projectFinder.PrinterInfo.BasicInfo;
                        // The value shown is the distance from the referenced item's bottom edge
                        // (YDot + HeightDot) to the base point from GetBasePointYDot. A base of
                        // 400 with YDot 100 and HeightDot 50 gives 250 dots, which DotToMm
                        // converts to millimetres.
                        int basePointYDot = GetBasePointYDot();
                        int diffYDot = basePointYDot - (selectedItem.YDot + selectedItem.HeightDot);
                        float mmToAlign = printerBasic.DotToMm(diffYDot);


                        // The rounded value is also kept in mOldRelativeValue, because later edits
                        // send only the difference from it.
                        mOldRelativeValue = Math.Round((decimal)mmToAlign, 3, MidpointRounding.AwayFromZero);
                        numericUpDownRelativeValue.Value = mOldRelativeValue;
                    }
                    }
                    else if (projectFinder != null)
                    {
                        // With no common reference the value is reset to DotToMm(0), which is also
                        // kept as the baseline for differences.
                        PrinterBasicInfo printerBasic = projectFinder.PrinterInfo.BasicInfo;
                        float mmToAlign = printerBasic.DotToMm(0);

                        mOldRelativeValue = Math.Round((decimal)mmToAlign, 3, MidpointRounding.AwayFromZero);
                        numericUpDownRelativeValue.Value = mOldRelativeValue;
                    }



                    {
                        //印字方向の設定
                        IList<LayoutItemText> retTexts = new List<LayoutItemText>();
                        // Texts and font fields are gathered again for the remaining controls,
                        // from the flattened selection or from the group.
                        IList<LayoutItemField> retFonts = new List<LayoutItemField>();

                        if (targetItemsInItem != null)
                        {
                            retTexts = GetSelectedText(targetItemsInItem);
                            retFonts = GetSelectedFieldsHavingFont(targetItemsInItem);

                        }
                        else if (targetGroup != null)
                        {
                            retTexts = GetSelectedText(targetGroup.AllLayoutItems);
                            retFonts = GetSelectedFieldsHavingFont(targetGroup.AllLayoutItems);
                        }

                        List<LayoutItemText> onlyWhenDump = new List<LayoutItemText>();
                        List<LayoutItemText> lineFeedType = new List<LayoutItemText>();
                        List<LayoutItemText> charsPerLine = new List<LayoutItemText>();
                        List<LayoutItemText> lineFeedPitch = new List<LayoutItemText>();
                        List<LayoutItemText> lineString = new List<LayoutItemText>();
                        List<LayoutItemText> feedableChars = new List<LayoutItemText>();
                        List<LayoutItemText> minimumNumberOfLines = new List<LayoutItemText>();

                        List<LayoutItemField> compatibility = new List<LayoutItemField>();
                        List<LayoutItemField> useRectangleAdjust = new List<LayoutItemField>();
                        List<LayoutItemField> rectangleAdjust = new List<LayoutItemField>();

                        // Each property gets its own list of the items on which it is enabled, so
                        // each control reflects only the items that support it.
                        foreach (LayoutItemText text in retTexts)
                        {
                            if (text.IsEnabledPrintableOnlyWhenDump)
                            {
                                onlyWhenDump.Add(text);
                            }
                            if (text.IsEnabledLineFeedType)
                            {
                                lineFeedType.Add(text);
                            }
                            if (text.IsEnabledCharsPerLine)
                            {
                                charsPerLine.Add(text);
                            }
                            if (text.IsEnabledLineFeedPitch)
                            {
                                lineFeedPitch.Add(text);
                            }
                            if (text.IsEnabledLineFeedString)
                            {
                                lineString.Add(text);
                            }
                            if (text.IsEnabledLineFeedableChars)
                            {
                                feedableChars.Add(text);
                            }
                            if (text.IsEnabledMinimumNumberOfLines)
                            {
                                minimumNumberOfLines.Add(text);
                            }
                        }
                        foreach (LayoutItemField font in retFonts)
                        {
                            if (font.IsEnabledTextEditingForLorveVelCompatibility)
                            {
                                compatibility.Add(font);
                            }
                            if (font.IsEnabledUseRectangleAdjust)
                            {
                                useRectangleAdjust.Add(font);
                            }
                            if (font.IsEnabledRectangleAdjust)
                            {
                                rectangleAdjust.Add(font);
                            }
                        }

                        // Enabled when at least one item supports the option; checked only if
                        // every supporting item has it set.
                        bool isEnabledCharacterTextPrintableOnlyWhenDump = onlyWhenDump.Count > 0;
                        bool enabledValueCharacterTextPrintableOnlyWhenDump = isEnabledCharacterTextPrintableOnlyWhenDump;
                        foreach (LayoutItemText text in onlyWhenDump)
                        {
                            enabledValueCharacterTextPrintableOnlyWhenDump = enabledValueCharacterTextPrintableOnlyWhenDump && text.PrintableOnlyWhenDump;
                        }
                        checkBoxPrintableOnlyWhenDump.Enabled = isEnabledCharacterTextPrintableOnlyWhenDump;
                        checkBoxPrintableOnlyWhenDump.Checked = enabledValueCharacterTextPrintableOnlyWhenDump;

                        bool isEnabledUseRectangleAdjust = useRectangleAdjust.Count > 0;
                        bool enabledValueUseRectangleAdjust = isEnabledUseRectangleAdjust;
                        foreach (LayoutItemField font in useRectangleAdjust)
                        {
                            enabledValueUseRectangleAdjust = enabledValueUseRectangleAdjust && font.UseRectangleAdjust;
                        }
                        checkBoxUseRectangleAdjust.Enabled = isEnabledUseRectangleAdjust;
                        checkBoxUseRectangleAdjust.Checked = enabledValueUseRectangleAdjust;

                        bool isEnabledTextEditingForLorveVelCompatibility = compatibility.Count > 0;
                        bool enabledValueTextEditingForLorveVelCompatibility = isEnabledTextEditingForLorveVelCompatibility;
                        foreach (LayoutItemField font in compatibility)
                        {
                            enabledValueTextEditingForLorveVelCompatibility = enabledValueTextEditingForLorveVelCompatibility && font.TextEditingForLorveVelCompatibility;
                        }
                        checkBoxTextEditingForLorveVelCompatibility.Enabled = isEnabledTextEditingForLorveVelCompatibility;
                        checkBoxTextEditingForLorveVelCompatibility.Checked = enabledValueTextEditingForLorveVelCompatibility;

                        //行送り操作
                        bool isEnabledLineFeedType = lineFeedType.Count > 0;
                        comboBoxLineFeedType.Enabled = isEnabledLineFeedType;
                        if (isEnabledLineFeedType)
                        {
                            comboBoxLineFeedType.Items.Clear();
                            mOldLineFeedTypeValue = null;
                            if (lineFeedType.Count == 1)
                            {
                                // A single supporting text gives its own type directly.
                                mOldLineFeedTypeValue = lineFeedType[0].LineFeedType;
                            }
                            else
                            {
                                foreach (LayoutItemText text in lineFeedType)
                                {
                                    if (mOldLineFeedTypeValue.HasValue && mOldLineFeedTypeValue != text.LineFeedType)
                                    {
                                        mOldLineFeedTypeValue = null;
                                        break;
                                    }
                                    // mOldLineFeedTypeValue ends as the common type or null. For
                                    // Pz, Pz, CharacterWrap the loop stores Pz twice, then meets a
                                    // different type and clears it.
                                    mOldLineFeedTypeValue = text.LineFeedType;
                                }
                            }

                            // Mixed types get a leading blank entry, which is selected; the
                            // selection handler ignores that blank.
                            if (!mOldLineFeedTypeValue.HasValue)
                            {
                                comboBoxLineFeedType.Items.Add(string.Empty);
                                comboBoxLineFeedType.SelectedItem = string.Empty;
                            }


                            //行送り方法
                            LineFeedTypesConverter convLineFeedType =
                                    new LineFeedTypesConverter(typeof(LineFeedTypesConverter));
                            comboBoxLineFeedType.Items.Add(convLineFeedType.ConvertToString(LineFeedTypes.Pz));
                            comboBoxLineFeedType.Items.Add(convLineFeedType.ConvertToString(LineFeedTypes.CharacterWrap));
                            comboBoxLineFeedType.SelectedItem = convLineFeedType.ConvertToString(mOldLineFeedTypeValue);
                        }

                        //1行文字数制御
                        bool isEnableCharactersPerLine = charsPerLine.Count > 0;
                        List<decimal> values = new List<decimal>();
                        decimal minValue = 0;
                        decimal maxValue = 0;
                        // Distinct values are collected. The limits come from the first item with
                        // a non-zero minimum and the first with a non-zero maximum, so limits
                        // 1–100 then 2–50 give 1 and 100.
                        foreach (LayoutItemText text in charsPerLine)
                        {
                            if (!values.Contains(text.CharsPerLine))
                            {
                                values.Add(text.CharsPerLine);
                            }
                            if (minValue == 0)
                            {
                                if (minValue != text.CharsPerLineMin)
                                {
                                    minValue = text.CharsPerLineMin;
                                }
                            }
                            if (maxValue == 0)
                            {
                                if (maxValue != text.CharsPerLineMax)
                                {
                                    maxValue = text.CharsPerLineMax;
                                }
                            }
                        }
                        numericUpDownCharactersPerLine.Enabled = isEnableCharactersPerLine;
                        if (isEnableCharactersPerLine)
                        {
                            // With differing values the control shows 0 and its range is widened
                            // to include it. Values 20 and 30 with limits 1–100 give Minimum 0,
                            // Maximum 100 and Value 0.
                            mOldCharsPerLineValue = 0;
                            if (values.Count == 1)
                            {
                                mOldCharsPerLineValue = values[0];
                            }
                            numericUpDownCharactersPerLine.Minimum = Math.Min(minValue, mOldCharsPerLineValue);
                            numericUpDownCharactersPerLine.Maximum = Math.Max(maxValue, mOldCharsPerLineValue);
                            numericUpDownCharactersPerLine.Value = mOldCharsPerLineValue;
                        }

                        bool isEnableLineFeedPitch = lineFeedPitch.Count > 0;
                        values = new List<decimal>();
                        minValue = 0;
                        maxValue = 0;
                        // Same scheme for the line feed pitch: the common value or 0, with the
                        // range taken from the first non-zero limits.
                        foreach (LayoutItemText text in lineFeedPitch)
                        {
                            if (!values.Contains(text.LineFeedPitchPt))
                            {
                                values.Add(text.LineFeedPitchPt);
                            }
                            if (minValue == 0)
                            {
                                if (minValue != text.LineFeedPitchPtMin)
                                {
                                    minValue = text.LineFeedPitchPtMin;
                                }
                            }
                            if (maxValue == 0)
                            {
                                if (maxValue != text.LineFeedPitchPtMax)
                                {
                                    maxValue = text.LineFeedPitchPtMax;
                                }
                            }
                        }
                        numericUpDownLineSpace.Enabled = isEnableLineFeedPitch;
                        if (isEnableLineFeedPitch)
                        {
                            mOldLineFeedPitchValue = 0;
                            if (values.Count == 1)
                            {
                                mOldLineFeedPitchValue = values[0];
                            }
                            numericUpDownLineSpace.Minimum = Math.Min(minValue, mOldLineFeedPitchValue);
                            numericUpDownLineSpace.Maximum = Math.Max(maxValue, mOldLineFeedPitchValue);
                            numericUpDownLineSpace.Value = mOldLineFeedPitchValue;
                        }

                        bool isEnableLineFeedString = lineString.Count > 0;
                        comboBoxForcedLinefeedSymbol.Enabled = isEnableLineFeedString;

                        if (isEnableLineFeedString)
                        {
                            List<string> lines = new List<string>();

                            foreach (LayoutItemText text in lineString)
                            {
                                if (!lines.Contains(text.LineFeedString))
                                {
                                    lines.Add(text.LineFeedString);
                                }
                            }

                            // The common string, or empty when the texts differ.
                            mOldLineFeedStringValue = string.Empty;

                            if (lines.Count == 1)
                            {
                                mOldLineFeedStringValue = lines[0];
                            }

                            // The combo's list is built from the first supporting text, while the
                            // value shown is the common string.
                            ComboBoxListHelper.CreateItemComboBoxProperty(comboBoxForcedLinefeedSymbol, lineString[0], "LineFeedString", this.Site, mOldLineFeedStringValue, false);

                        }

                        bool isEnableFeedableChars = feedableChars.Count > 0;
                        textBoxLinefeedableSymbol.Enabled = isEnableFeedableChars;

                        if (isEnableFeedableChars)
                        {
                            List<string> chars = new List<string>();

                            foreach (LayoutItemText text in feedableChars)
                            {
                                if (!chars.Contains(text.LineFeedableChars))
                                {
                                    chars.Add(text.LineFeedableChars);
                                }
                            }

                            // Same for the characters after which a line may break: the common
                            // list, or empty when the texts differ.
                            mOldLineFeedableCharsValue = string.Empty;

                            if (chars.Count == 1)
                            {
                                mOldLineFeedableCharsValue = chars[0];
                            }

                            textBoxLinefeedableSymbol.Text = mOldLineFeedableCharsValue;

                        }

                        // Stays Dot unless a field in the loop has printer information. Each field
                        // overwrites the unit, so the last one decides.
                        MeasureTypes unit = MeasureTypes.Dot;

                        {
                            bool isEnableRectangleAdjust = rectangleAdjust.Count > 0;
                            values = new List<decimal>();
                            minValue = 0;
                            maxValue = 0;
                            foreach (LayoutItemField font in rectangleAdjust)
                            {
                                if (!values.Contains(font.RectangleAdjust))
                                {
                                    values.Add(font.RectangleAdjust);
                                }
                                if (minValue == 0)
                                {
                                    if (minValue != font.RectangleAdjustMin)
                                    {
                                        minValue = font.RectangleAdjustMin;
                                    }
                                }
                                if (maxValue == 0)
                                {
                                    if (maxValue != font.RectangleAdjustMax)
                                    {
                                        maxValue = font.RectangleAdjustMax;
                                    }
                                }

                                // Each field is cast back to LayoutItem to reach its
                                // ProjectFinder.
                                PrinterInfo printerInfo = ((LayoutItem)font).ProjectFinder.PrinterInfo;

                                if (printerInfo == null)
                                {
                                    unit = MeasureTypes.Dot;
                                }
                                else
                                {
                                    unit = LibraryConfiguration.Default.UnitOfLength;
                                }
                            }

                            int decimalPlaces = LayoutSettings.GetDecimalPlacesOfRectangleAdjust(unit);
                            decimal increment = PropertyDataWindow.GetIncrementOfLength(unit);
                            string unitDisp = LayoutSettings.GetUnitStringOfLength(unit);


                            // When no field supports rectangle adjust, the control is disabled and
                            // set to 0, keeping its earlier range, step and unit label.
                            numericUpDownRectangleAdjust.Enabled = isEnableRectangleAdjust;
                            if (isEnableRectangleAdjust)
                            {
                                // The common value or 0, with the range widened to include it;
                                // DecimalPlaces and step are set before Value.
                                mOldRectangleAdjustValue = 0;
                                if (values.Count == 1)
                                {
                                    mOldRectangleAdjustValue = values[0];
                                }
                                numericUpDownRectangleAdjust.Increment = increment;
                                numericUpDownRectangleAdjust.DecimalPlaces = decimalPlaces;
                                numericUpDownRectangleAdjust.Minimum = Math.Min(minValue, mOldRectangleAdjustValue);
                                numericUpDownRectangleAdjust.Maximum = Math.Max(maxValue, mOldRectangleAdjustValue);
                                numericUpDownRectangleAdjust.Value = mOldRectangleAdjustValue;
                                labelWidthUnit.Text = unitDisp;
                            }
                            else
                            {
                                numericUpDownRectangleAdjust.Value = 0;
                            }

                        }

                        bool isEnabledMinimumNumberOfLines = minimumNumberOfLines.Count > 0;
                        values = new List<decimal>();
                        minValue = 0;
                        maxValue = 0;
                        // The minimum line count follows the same scheme, with its limits taken
                        // from CharsPerLineMin and CharsPerLineMax.
                        foreach (LayoutItemText text in minimumNumberOfLines)
                        {
                            if (!values.Contains(text.MinimumNumberOfLines))
                            {
                                values.Add(text.MinimumNumberOfLines);
                            }
                            if (minValue == 0)
                            {
                                if (minValue != text.CharsPerLineMin)
                                {
                                    minValue = text.CharsPerLineMin;
                                }
                            }
                            if (maxValue == 0)
                            {
                                if (maxValue != text.CharsPerLineMax)
                                {
                                    maxValue = text.CharsPerLineMax;
                                }
                            }
                        }
                        numericUpDownMinimumNumberOfLines.Enabled = isEnabledMinimumNumberOfLines;
                        if (isEnabledMinimumNumberOfLines)
                        {
                            mOldMinimumNumberOfLinesValue = 0;
                            if (values.Count == 1)
                            {
                                mOldMinimumNumberOfLinesValue = values[0];
                            }
                            numericUpDownMinimumNumberOfLines.Minimum = Math.Min(minValue, mOldMinimumNumberOfLinesValue);
                            numericUpDownMinimumNumberOfLines.Maximum = Math.Max(maxValue, mOldMinimumNumberOfLinesValue);
                            numericUpDownMinimumNumberOfLines.Value = mOldMinimumNumberOfLinesValue;
                        }
                    }
                }
            }
            finally
            {
                //反映中であることを解除する
                mDataLoading = false;
            }
        }

        /// <summary>
        /// 複数オブジェクトから現在選択中のLyaoutItemのリストを取得します。
        /// </summary>
        /// <param name="selectedLayoutItems">複数インターフェイスのリスト。</param>
        /// <returns>複数 LayoutItemのリストを返します。</returns>
        private List<LayoutItem> GetSelectedLayoutItems(List<ILayoutLocatedItem> selectedLayoutItems)
        {
            // Null gives an empty list. Items selected directly are kept and each group
            // contributes all its layout items; other implementations of the interface are
            // skipped.
            List<LayoutItem> retLayoutItems = new List<LayoutItem>();
            if (selectedLayoutItems != null)
            {
                foreach (ILayoutLocatedItem layout in selectedLayoutItems)
                {
                    if (layout is LayoutItem)
                    {
                        retLayoutItems.Add(layout as LayoutItem);
                    }
                    else if (layout is LayoutGroup)
                    {
                        // Duplicates are not removed, so an item selected both directly and
                        // through its group appears twice.
                        foreach (LayoutItem temp in (layout as LayoutGroup).AllLayoutItems)
                        {
                            retLayoutItems.Add(temp);
                        }
                    }
                }
            }
            return retLayoutItems;
        }

        /// <summary>
        /// 複数アイテムから、選択中のアイテムにあるグループアイテムを除いた、
        /// LayoutItemのリストを取得します。
        /// </summary>
        /// <param name="selectedLayoutItems">複数LayoutItemのリスト。</param>
        /// <returns>複数 LayoutItemのリストを返します。</returns>
        private List<LayoutItem> GetSelectedLayoutItemsWithoutGroupInItem(List<ILayoutLocatedItem> selectedLayoutItems)
        {
            // Keeps only items selected directly; groups and their contents are left out.
            List<LayoutItem> retLayoutItems = new List<LayoutItem>();
            if (selectedLayoutItems != null)
            {
                foreach (ILayoutLocatedItem layout in selectedLayoutItems)
                {
                    if (layout is LayoutItem)
                    {
                        retLayoutItems.Add(layout as LayoutItem);
                    }
                }
            }
            return retLayoutItems;
        }

        /// <summary>
        /// 複数LayoutItemから、文字データのみのリストを取得します。
        /// </summary>
        /// <param name="selectedLayoutItems">複数LayoutItemのリスト。</param>
        /// <returns>複数 LayoutItemFieldのリストを返します。</returns>
        private IList<LayoutItemField> GetSelectedFieldsHavingFont(IList<LayoutItem> selectedLayoutItems)
        {
            // Keeps LayoutItemField entries whose font name is editable; these are the items whose
            // style flags LoadProperty combines.
            List<LayoutItemField> retLayoutItems = new List<LayoutItemField>();
            foreach (LayoutItem item in selectedLayoutItems)
            {
                LayoutItemField field = item as LayoutItemField;
                if (field != null && field.IsEnabledFontNameForGui)
                {
                    retLayoutItems.Add(field);
                }
            }

            return retLayoutItems;
        }

        /// <summary>
        /// 複数LayoutItemから、文字データのみのリストを取得します。。
        /// </summary>
        /// <param name="selectedLayoutItems">複数LayoutItemのリスト。</param>
        /// <returns>複数 LayoutItemTextのリストを返します。</returns>
        private IList<LayoutItemText> GetSelectedText(IList<LayoutItem> selectedLayoutItems)
        {
            // Keeps only LayoutItemText entries, in input order.
            List<LayoutItemText> retLayoutItems = new List<LayoutItemText>();
            foreach (LayoutItem item in selectedLayoutItems)
            {
                LayoutItemText text = item as LayoutItemText;
                if (text != null)
                {
                    retLayoutItems.Add(text);
                }
            }

            return retLayoutItems;
        }

        /// <summary>
        /// 可変参照コンボボックスにリストを作成します。
        /// </summary>
        /// <param name="items">リストボックスに表示するレイアウトアイテム。</param>
        private void createComboboxList(IList<LayoutItem> items, ComboBox comboBox)
        {

            List<cmbUnderlyingItem> retItems = new List<cmbUnderlyingItem>();

            List<cmbUnderlyingItem> sortedItems = new List<cmbUnderlyingItem>();
            LayoutItem topItem = null;


            // The first entry holds no item; selecting it clears the reference.
            retItems.Add(new cmbUnderlyingItem((LayoutItem)null));

            IList<LayoutItem> layoutItems = new List<LayoutItem>();

            if (items.Count > 0)
            {
                // Candidates come from the first item's LayoutFinder. With an empty list only the
                // empty entry is bound, and topItem stays null so nothing else could pass the
                // filter.
                layoutItems = items[0].LayoutFinder.UserItems;
                topItem = items[0];
            }

            foreach (LayoutItem item in layoutItems)
            {
                LayoutItemText text = item as LayoutItemText;
                if (text != null)
                {
                    // The items being edited are left out, so an item cannot be chosen as its own
                    // reference.
                    if (!items.Contains(item))
                    {


                        //画面に使われると、LayoutItemFinderに登録され、リストにまで出る。
                        //そこで、map上にあるアイテムの名前をリストから削除する必要がある。
                        cmbUnderlyingItem obj = new cmbUnderlyingItem(item.Name, item);


                        //同じ名前のアイテムが複数あると表示していたが、防ぐ
                        if (!sortedItems.Contains(obj))
                        {
                            //	回転の設定があるなら表示しない
                            //	縦置き設定があるなら表示しない
                            //	自動調整がないなら表示しない
                            //	逆印刷を行う設定があるなら表示しない
                            //	属しているラベルが違うなら表示しない
                            if (
                                item.Rotation == RotationTypes.Rotation0
                                && !text.FontVertical
                                && text.AutoAdjust
                                && !text.Reverse
                                && topItem != null
                                && topItem.IsSameLabel(text)
                                )
                            {
                                // Only texts with no rotation, a horizontal font, AutoAdjust on,
                                // Reverse off and the same label as the first edited item are
                                // offered. The Contains check above relies on cmbUnderlyingItem's
                                // equality to skip repeats.
                                sortedItems.Add(obj);
                            }
                        }
                    }
                }
            }

            if (sortedItems.Count > 0)
            {
                // Sorted with cmbUnderlyingItem.Compare and appended after the empty entry, which
                // therefore always stays first.
                sortedItems.Sort(cmbUnderlyingItem.Compare);
                retItems.AddRange(sortedItems);
            }

            // Binding with DisplayMember and ValueMember lets LoadProperty select an entry by
            // assigning a LayoutItem to SelectedValue.
            comboBox.DataSource = retItems;
            comboBox.DisplayMember = cmbUnderlyingItem.DisplayMember;
            comboBox.ValueMember = cmbUnderlyingItem.ValueMember;


        }

        #endregion

        #region プロパティ変更データ設定

        /// <summary>
        /// 表示可能にしたいデータにチェックボックスが選ばれていることを表す標をいれます。
        /// </summary>
        /// <param name="checkBox">編集する文字列データ。</param>
        private void CheckBoxImageTypeSet(CheckBox checkBox)
        {
            // Magenta pixels of the current image are made transparent in place; an image that is
            // not a Bitmap is left unchanged.
            System.Drawing.Bitmap bitmap = checkBox.Image as System.Drawing.Bitmap;
            if (bitmap != null)
            {
                //MagentaにしたImageを使用する
                bitmap.MakeTransparent(System.Drawing.Color.Magenta);
            }
        }

        #endregion

        #region プロパティ変更

        #region ヘルプ

        /// <summary>
        /// コンテキストヘルプを表示します。
        /// </summary>
        private void ShowHelp()
        {
            // Help topic key for this dialog, used by both help handlers.
            HelpInfo.ShowHelp("TextDetailDialog");
        }

        #endregion
        #region イベントハンドラ



        /// <summary>
        /// 行送り方法選択時呼ばれます。
        /// </summary>
        /// <param name="sender">イベントのソース。</param>
        /// <param name="e">イベント データを格納しているオブジェクト。</param>
        private void comboBoxLineFeedType_SelectionChangeCommitted(object sender, EventArgs e)
        {
            try
            {
                if (mDataLoading)
                {
                    return;
                }
                LayoutItemText targetItem = this.CurrentObject as LayoutItemText;
                LayoutGroup targetGroup = this.CurrentObject as LayoutGroup;
                List<ILayoutLocatedItem> targetMultiItems = this.CurrentObject as List<ILayoutLocatedItem>;
                List<LayoutItem> targetItemsInItem = null;
                if (targetMultiItems != null)
                {
                    targetItemsInItem = GetSelectedLayoutItems(targetMultiItems);
                }

                LineFeedTypes? lineFeedType = null;

                // LoadProperty fills the combo with strings, so the string branch below is the one
                // normally taken.
                object newValue = comboBoxLineFeedType.SelectedItem;

                if (newValue is LineFeedTypes)
                {
                    lineFeedType = (LineFeedTypes)newValue;
                }
                else if (newValue is string)
                {
                    string newString = newValue as string;

                    // Picking the blank entry added for mixed types changes nothing.
                    if (string.IsNullOrEmpty(newString))
                    {
                        return;
                    }

                    // The converter needs a text item as context. For groups and selections the
                    // first text found serves, and if none is found there is nothing to change.
                    LayoutItemText targetLayout = null;

                    if (targetItem != null)
                    {
                        targetLayout = targetItem;
                    }
                    else if (targetGroup != null || targetItemsInItem != null)
                    {
                        IList<LayoutItemText> texts = new List<LayoutItemText>();

                        if (targetItemsInItem != null)
                        {
                            texts = GetSelectedText(targetItemsInItem);
                        }
                        else if (targetGroup != null)
                        {
                            texts = GetSelectedText(targetGroup.AllLayoutItems);
                        }

                        if (texts != null && texts.Count > 0)
                        {
                            targetLayout = texts[0];
                        }
                    }

                    if (targetLayout == null)
                    {
                        return;
                    }


                    // Converts the display string back with the LineFeedType property's own
                    // converter under the current UI culture.
                    TypeConverter typeLineFeedType = TypeDescriptorUtility.GetProperty(targetLayout, "LineFeedType").Converter;

                    if (typeLineFeedType != null)
                    {
                        TypeDescriptorContext context = new TypeDescriptorContext(this.Site,
                            targetLayout, TypeDescriptorUtility.GetProperty(targetLayout, "LineFeedType"));


                        lineFeedType = (LineFeedTypes)typeLineFeedType.ConvertFrom(context,
                            System.Globalization.CultureInfo.CurrentUICulture, newValue);

                    }
                }

                if (!lineFeedType.HasValue)
                {
                    return;
                }


                if (targetItem != null)
                {
                    LineFeedTypes backupLineType = targetItem.LineFeedType;

                    bool isScalableFont = targetItem.IsScalableFont;

                    // A single item notifies only if the stored type changed.
                    targetItem.LineFeedType = lineFeedType.Value;
                    if (targetItem.LineFeedType != backupLineType)
                    {
                        OnPropertyValueChanged();
                    }
                }
                else if (targetGroup != null || targetItemsInItem != null)
                {
                    // For groups the new type is compared with the common type from LoadProperty.
                    // When the types were mixed that value is null, so any choice is applied.
                    LineFeedTypes? backupLineType = mOldLineFeedTypeValue;

                    if (backupLineType != lineFeedType)
                    {
                        OnPropertyLineFeedTypesChanged(lineFeedType.Value);
                        OnPropertyValueChanged();
                    }
                }
                else
                {
                    LoadProperty();
                }
            }
            catch (Exception err)
            {
                MessageBox.Show(err.Message, SylaRio.Properties.Settings.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }
        #endregion

        /// <summary>
        /// Returns true as soon as one text item has AutoAdjust on and line feed type Pz. The
        /// group's items are checked first, then the list; null or empty inputs contribute nothing.
        /// </summary>
        private bool IsOldLineFeedTypePzAndAutoAdjust(LayoutGroup group, List<LayoutItem> items)
        {
            bool ret = false;

            if (group != null)
            {
                foreach (LayoutItem item in group.AllLayoutItems)
                {
                    if (item is LayoutItemText)
                    {
                        LayoutItemText temp;

                        temp = item as LayoutItemText;

                        if (temp.AutoAdjust && temp.LineFeedType == LineFeedTypes.Pz)
                        {
                            ret = true;
                            break;
                        }
                    }
                }
            }

            if (items != null && items.Count > 0)
            {
                foreach (LayoutItem item in items)
                {
                    if (item is LayoutItemText)
                    {
                        LayoutItemText temp;

                        temp = item as LayoutItemText;

                        if (temp.AutoAdjust && temp.LineFeedType == LineFeedTypes.Pz)
                        {
                            ret = true;
                            break;
                        }
                    }
                }

            }


            return ret;
        }


        #endregion

    }


}
