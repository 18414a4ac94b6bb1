/*
 * Holds the fields and disposal for a dockable editor window built on the WeifenLuo docking
 * library's DockContent. Most fields are Windows Forms controls arranged under GroupBox and Panel
 * containers, followed by a few fields for the window's own state. The class also implements
 * IMessageFilter and three more interfaces, so it can take part in Windows Forms message
 * pre-filtering, where every message on the thread reaches the filter before dispatch. The private
 * constants hold standard Win32 message numbers for mouse-button presses in the client and frame
 * areas and for child-window activation, which are the values a filter compares with Message.Msg.
 * A user32 DestroyIcon import is declared for freeing native icon handles, which the garbage
 * collector does not free.
 */
using System;
using System.Resources;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using DalleTro;
using SylaRio.Events;
using SylaRio.PropertyDataDialog;

namespace SylaRio
{
    public partial class PropertyDataWindow : WeifenLuo.WinFormsUI.Docking.DockContent, IMessageFilter, INotifyPropertyValueChanged, INotifyPropertyFontValueChanged, INotifyPropertyVerticalRelativePositionValueChanged
    {
        /// <summary>マウスの左ボタンが押されました。（クライアント領域）</summary>
        private const int WM_LBUTTONDOWN = 0x0201;
        /// <summary>マウスの右ボタンが押されました。（クライアント領域）</summary>
        private const int WM_RBUTTONDOWN = 0x0204;
        /// <summary>マウスの中ボタンが押されました。（クライアント領域）</summary>
        private const int WM_MBUTTONDOWN = 0x0207;
        /// <summary>マウスの左ボタンが押されました。（フレーム領域）</summary>
        private const int WM_NCLBUTTONDOWN = 0x00A1;
        /// <summary>マウスの右ボタンが押されました。（フレーム領域）</summary>
        private const int WM_NCRBUTTONDOWN = 0x00A4;
        /// <summary>マウスの中ボタンが押されました。（フレーム領域）</summary>
        private const int WM_NCMBUTTONDOWN = 0x00A7;
        /// <summary>ウィンドウがアクティブになります。</summary>
        private const int WM_CHILDACTIVATE = 0x0022;

        /// <summary>
        /// Designer container for components that are not child controls. It stays null when
        /// nothing has been added to it, which is why Dispose checks it before disposing it and
        /// everything it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// A ToolTip is a component, not a control, so it is not reached through the window's
        /// control tree; it is disposed with the window only if it has been added to the components
        /// container.
        /// </summary>
        private ToolTip toolTip;
        /// <summary>
        /// Each GroupBox and Panel only groups the controls placed in it, so hiding or disabling a
        /// group affects all of its children at once.
        /// </summary>
        private GroupBox groupBoxCategory;
        private TableLayoutPanel tableLayoutPanel;
        private GroupBox groupBoxOutputCommandField;
        private CheckBox checkBoxAddPositionCommand;
        private CheckBox checkBoxPrintableCommandField;
        private Panel panelQuantityName;
        private Label labelQuantityName;
        private TextBox textBoxQuantityName;
        private GroupBox groupBoxDisplayGraphic;
        private CheckBox checkBoxAlignTopGraphic;
        private CheckBox checkBoxAlignMiddleGraphic;
        private CheckBox checkBoxAlignBottomGraphic;
        private CheckBox checkBoxAlignLeftGraphic;
        private CheckBox checkBoxAlignCenterGraphic;
        private CheckBox checkBoxAlignRightGraphic;
        private CheckBox checkBoxReverseGraphic;
        private CheckBox checkBoxPrintableGraphic;
        private GroupBox groupBoxInputMethod;
        private Button buttonInputDetail;
        /// <summary>
        /// A ComboBox reports SelectedIndex -1 and a null SelectedItem while nothing is selected,
        /// so code that reads these reference lists must allow for an empty selection.
        /// </summary>
        private ComboBox comboBoxReference;
        /// <summary>
        /// RadioButtons that share a parent container clear each other automatically, so at most
        /// one of a sibling set is checked; buttons in different containers do not interact.
        /// </summary>
        private RadioButton radioButtonFixed;
        private RadioButton radioButtonReference;
        private RadioButton radioButtonInput;
        private GroupBox groupBoxSize;
        private Label labelSizeWidthUnit;
        private Label labelSizeHeightUnit;
        /// <summary>
        /// NumericUpDown.Value is a decimal that must lie within Minimum..Maximum; assigning a
        /// value outside that range throws ArgumentOutOfRangeException instead of clamping, so
        /// values loaded from data need range checks first.
        /// </summary>
        private NumericUpDown numericUpDownSizeWidth;
        private Label labelSizeWidth;
        private NumericUpDown numericUpDownSizeHeight;
        private Label labelSizeHeight;
        private Panel panelItemNo;
        private Label labelItemNo;
        private NumericUpDown numericUpDownItemNo;
        private GroupBox groupBoxDisplayBarcode;
        private CheckBox checkBoxPrintableBarcode;
        private Label lblBarRatio;
        private ComboBox cmbBarRatio;
        private Label label6;
        private Label labelBarHeightUnit;
        private ComboBox cmbEndChar;
        private Button buttonDisplayDetailBarcode1;
        private Label lblBarcodeType;
        private Label lblEndChar;
        private ComboBox cmbStartChar;
        private ComboBox cmbBarcodeType;
        private Button btnOptionRate;
        private Label lblStartChar;
        private Label lblBarWidth;
        private CheckBox cbxCDAutoAdd;
        private CheckBox cbxCommentAdd;
        private Label labelBarHeight;
        private NumericUpDown nupBarWidth;
        private NumericUpDown numericUpDownBarHeight;
        private GroupBox groupBoxLine;
        private Button buttonLineDetail;
        private Label labelLineWidthUnit;
        private Label labelLineLengthUnit;
        private ComboBox comboBoxLineDirection;
        private Label labelLineDirection;
        private NumericUpDown numericUpDownLineWidth;
        private NumericUpDown numericUpDownLineLength;
        private Label labelLineWidth;
        private Label labelLineLength;
        private GroupBox groupBoxData;
        private Button buttonDataDetail;
        /// <summary>
        /// Unlike the plain TextBox fields, this RichTextBox keeps formatted text, so its Text and
        /// Rtf properties return different strings for the same content.
        /// </summary>
        private RichTextBox richTextBoxData;
        private CheckBox checkBoxDataSet;
        private GroupBox groupBoxDisplayField;
        private CheckBox checkBoxAlignEven;
        private CheckBox checkBoxPrintableField;
        private CheckBox checkBoxReverseField;
        private CheckBox checkBoxAlignLeft;
        private CheckBox cbxSide;
        private CheckBox checkBoxAlignCenter;
        private CheckBox checkBoxAlignRight;
        private CheckBox cbxLine;
        private CheckBox cbxZero;
        private ComboBox cmbDisplayFormat;
        private Button buttonDisplayDetailField;
        private Label lblFontPitch;
        private Label lblFormat;
        private Label labelFontWidthUnit;
        private NumericUpDown nupFontPitch;
        private ComboBox cmbFontName;
        private Label lblPitchPt;
        private ComboBox cmbFontWidth;
        private Label lblFontName;
        private Label lblFontWidth;
        private Label labelFontHeightUnit;
        private ComboBox cmbFontHeight;
        private Label lblFontHeight;
        private GroupBox groupBoxOthers;
        private CheckBox checkBoxCalculation;
        private CheckBox checkBoxReferenceObj;
        private Button buttonOthersDetail;
        private GroupBox groupBoxFrame;
        private Button buttonFrameDetail;
        private Label labelFrameCornerRadiusUnit;
        private Label labelFrameWidthUnit;
        private NumericUpDown numericUpDownFrameWidth;
        private NumericUpDown numericUpDownFrameCornerRadius;
        private Label labelFrameWidth;
        private Label labelFrameCornerRadius;
        private GroupBox groupBoxTable;
        private Button buttonTableDetail;
        private Label labelTableCornerRadiusUnit;
        private Label labelTableVerticalLinePosition;
        private Label labelTableHorizontalLinePosition;
        private Label labelTableVerticalLinePositionUnit;
        private Label labelTableHorizontalLinePositionUnit;
        private NumericUpDown numericUpDownTableVerticalLinePosition;
        private NumericUpDown numericUpDownTableHorizontalLinePosition;
        private ComboBox comboBoxTableVerticalLineSelection;
        private ComboBox comboBoxTableHorizontalLineSelection;
        private Label labelTableVerticalLineSelection;
        private Label labelTableHorizontalLineSelection;
        private Label labelTableVerticalLineWidthUnit;
        private Label labelTableHorizontalLineWidthUnit;
        private Label labelTableFrameLineWidthUnit;
        private NumericUpDown numericUpDownTableFrameLineWidth;
        private Label labelTableFrameLineWidth;
        private NumericUpDown numericUpDownTableVerticalLineWidth;
        private Label labelTableVerticalLineWidth;
        private NumericUpDown numericUpDownTableHorizontalLineWidth;
        private Label labelTableHorizontalLineWidth;
        private NumericUpDown numericUpDownColumnCount;
        private NumericUpDown numericUpDownRowCount;
        private Label labelColumnCount;
        private Label labelRowCount;
        private NumericUpDown numericUpDownTableCornerRadius;
        private Label labelTableCornerRadius;
        private GroupBox groupBoxGraphicSize;
        private Label labelGraphicSizeWidthPercent;
        private Label labelGraphicSizeHeightPercent;
        private Label labelGraphicSizeWidthUnit;
        private Label labelGraphicSizeHeightUnit;
        private RadioButton radioButtonGraphicSizeScaled;
        private RadioButton radioButtonGraphicSizeFixed;
        private NumericUpDown numericUpDownGraphicSizeWidth;
        private NumericUpDown numericUpDownGraphicSizeHeight;
        private CheckBox checkBoxGraphicSizeLockAspectRatio;
        private Label labelGraphicSizeHeight;
        private NumericUpDown numericUpDownGraphicSizeWidthPercent;
        private NumericUpDown numericUpDownGraphicSizeHeightPercent;
        private Label labelGraphicSizeWidth;
        private GroupBox groupBoxDisplay;
        private CheckBox checkBoxReverse;
        private CheckBox checkBoxPrintable;
        private GroupBox groupBoxDisplay2DBarcode;
        private CheckBox checkBoxPrintable2DBarcode;
        private ComboBox cmbErrorLevel;
        private Label lblErrorLevel;
        private NumericUpDown nupCelSize;
        private Label lblCelSize;
        private Button buttonDisplayDetailBarcode2;
        private Label lblBarcodeType2;
        private ComboBox cmbBarcodeType2Demension;
        private Panel panelItemSettings;
        private CheckBox checkBoxReadOnly;
        private Button buttonSettings;
        private Panel panelLayoutEnd;
        private Panel panelItemName;
        private Button buttonHelp;
        private Label labelItemName;
        private TextBox textBoxItemName;
        private GroupBox groupBoxInputMethodDateTime;
        private Button buttonInputDetailDateTime;
        private CheckBox checkBoxDataSetDateTime;
        private CheckBox checkBoxChangeAtPrintingDateTime;
        /// <summary>
        /// This ComboBox and the NumericUpDown below it form a pair, and the pair is repeated for
        /// the add-value-reference group further down, so changes to one pair's handling usually
        /// need matching changes to the other.
        /// </summary>
        private ComboBox comboBoxAdditionalType;
        private NumericUpDown numericUpDownAdditionalValue;
        private RadioButton radioButtonAddDateTime;
        private RadioButton radioButtonNotAddDateTime;
        private GroupBox groupBoxDisplayDateTime;
        private Button buttonDisplayDetailDateTime;
        private CheckBox checkBoxAlignEvenDateTime;
        private TextBox textBoxDateTimeDelimiter;
        private Label labelDateTimeDelimiter;
        private Label labelTimeFormat;
        private ComboBox comboBoxTimeFormat;
        private Label labelFontWidthUnitDateTime;
        private CheckBox checkBoxPrintableDateTime;
        private CheckBox checkBoxReverseDateTime;
        private CheckBox checkBoxAlignLeftDateTime;
        private CheckBox checkBoxAlignCenterDateTime;
        private CheckBox checkBoxAlignRightDateTime;
        private ComboBox comboBoxDateFormat;
        private Button buttonUserDefine;
        private Label labelFontPitchDateTime;
        private Label labelDateFormat;
        private NumericUpDown numericUpDownFontPitchDateTime;
        private ComboBox comboBoxFontNameDateTime;
        private Label labelFontPitchUnitDateTime;
        private ComboBox comboBoxFontWidthDateTime;
        private Label labelFontNameDateTime;
        private Label labelFontWidthDateTime;
        private Label labelFontHeightUnitDateTime;
        private ComboBox comboBoxFontHeightDateTime;
        private Label labelFontHeightDateTime;
        private GroupBox groupBoxDateTimeSettings;
        private CheckBox checkBoxAllowToRefer;
        private CheckBox checkBoxShowAtPrinting;
        private CheckBox checkBoxRealTimePrinting;
        private GroupBox groupBoxSearch;
        private Label labelSearchBarcodeSettingDescription;
        private Label labelSearchBarcodeValue;
        private TextBox textBoxSearchName;
        private Label labelSearchBarcode;
        private ComboBox comboBoxSearchBarcode;
        private Label labelSearchName;
        private GroupBox groupBoxFunctionTable;
        private ComboBox comboBoxTable;
        private CheckBox checkBoxTableConversion;
        private GroupBox groupBoxFunctionSequence;
        private RadioButton radioButtonSequenceSubtraction;
        private RadioButton radioButtonSequenceAddition;
        private Panel panelLength;
        private Label lblLength;
        private Label lblBytes;
        private NumericUpDown nupInputLength;
        private Label labelTableCellMergingDescription;
        private GroupBox groupBoxTableSize;
        private Label labelTableSizeWidthUnit;
        private Label labelTableSizeHeightUnit;
        private NumericUpDown numericUpDownTableSizeWidth;
        private Label labelTableSizeWidth;
        private NumericUpDown numericUpDownTableSizeHeight;
        private Label labelTableSizeHeight;
        private Panel panelLayoutDefaultSettings;
        private Button buttonLayoutDefaultSettings;
        private Panel panelPrintHistorySettings;
        private Button buttonPrintHistorySettings;
        private GroupBox groupBoxDataPresetLayout;
        private ComboBox comboBoxPresetTableDefinition;
        private Button buttonDataDetailPresetLayout;
        private RichTextBox richTextBoxDataPresetLayout;
        private CheckBox checkBoxDataSetPresetLayout;
        private GroupBox groupBoxInputMethodDateTimeAddValueReference;
        private GroupBox groupBoxAddValueReference;
        private ComboBox comboBoxAddValueReferenceItem;
        private RadioButton radioButtonAddValueFieldReference;
        private RadioButton radioButtonAddValueDataSetReference;
        private CheckBox checkBoxAddValueReference;
        private Button buttonInputDetailDateTimeAddValueReference;
        private CheckBox checkBoxChangeAtPrintingDateTimeAddValueReference;
        private ComboBox comboBoxAdditionalTypeAddValueReference;
        private NumericUpDown numericUpDownAdditionalValueAddValueReference;
        private RadioButton radioButtonAddAddValueReference;
        private RadioButton radioButtonNotAddAddValueReference;
        private GroupBox groupBoxDataGraphicField;
        private CheckBox checkBoxDataSetGraphicField;
        private ComboBox comboBoxData;
        private GroupBox groupBoxDataGraphicFieldPresetLayout;
        private ComboBox comboBoxPresetTableDefinitionGraphicField;
        private CheckBox checkBoxDataSetGraphicFieldPresetLayout;
        private ComboBox comboBoxDataPresetLayout;
        private GroupBox groupBoxGraphicSelect;
        private ComboBox comboBoxPresetTableDefinitionGraphic;
        private RadioButton radioButtonGraphicNoDataSet;
        private RadioButton radioButtonGraphicNoFixed;
        private RadioButton radioButtonDirectGraphic;
        private Button buttonSelectGraphic;
        private GroupBox groupBoxGraphicSelectInput;
        private Button buttonClearGraphicInput;
        private Label labelDithering;
        private ComboBox comboBoxGraphicBinarizationMethod;
        private CheckBox checkBoxChangeAtPrintingGraphic;
        private ComboBox comboBoxPresetTableDefinitionGraphicInput;
        private RadioButton radioButtonGraphicNoDataSetInput;
        private RadioButton radioButtonGraphicNoFixedInput;
        private RadioButton radioButtonDirectGraphicInput;
        private Button buttonSelectGraphicInput;
        private Panel panelFontEmbedding;
        private CheckBox checkBoxFontEmbedding;
        private GroupBox groupBoxAditionalFunctionSequence;
        private Label labelCategorySmall;
        private Label labelCategoryMiddle;
        private ComboBox comboBoxCategorySmall;
        private ComboBox comboBoxCategoryMiddle;
        private ComboBox comboBoxCategoryLarge;
        private Label labelCategoryLarge;
        private Button buttonSequenceCountValueReference;
        private ComboBox comboBoxClearTimingSequenceValue;
        private Label lblClearTimingSequenceValue;
        private CheckBox checkBoxSaveSequenceValue;
        private Label lblAddAndSubSequenceValue;
        private Panel panelRange;
        private Label lblRange;
        private NumericUpDown numericUpDownMaximumSequenceValue;
        private Label lblSequenceSep;
        private NumericUpDown numericUpDownMinimumSequenceValue;
        /// <summary>
        /// Declared as ExtendedNumericUpDown rather than NumericUpDown, unlike every other numeric
        /// field here, so members specific to that type can be reached without a cast.
        /// </summary>
        private ExtendedNumericUpDown numericUpDownAddAndSubSequenceValue;
        private Panel panelConditionTable;
        private Button buttonConditionTable;
        private Panel panelContainerMaster;
        private Label labelContainerMaster;
        private ComboBox comboBoxContainerMaster;
        private ComboBox cmbSendTiming;
        private Label lblSendTiming;
        private Button buttonDisplay;
        private Button buttonDisplayDetailGraphic;
        private Button buttonHeightRelativePosition;
        private Button buttonWidthRelative;
        private CheckBox cbxAutoAdjust;
        private Panel panelMasterEdit;
        private CheckBox checkBoxMasterEdit;
        private CheckBox cbxAutoWidthReduction;
        private CheckBox checkBoxSequenceEnterPasswordChange;
        private GroupBox groupBoxPrintOfNumber;
        private RadioButton radioButtonPrintReference;
        private RadioButton radioButtonPrintFixed;
        private RadioButton radioButtonPrintInput;
        private ComboBox comboBoxPrintReference;
        private CheckBox checkBoxPrintDataSet;
        private ComboBox comboBoxDataSetLayout;
        private Label label1;
        private NumericUpDown numericUpDown1;
        private Button buttonPrintDetail;

        /// <summary>
        /// The window's own state starts here. None of these fields has an initializer, so the bool
        /// flags start as false and the references start as null when the window is constructed.
        /// </summary>
        private bool mActivating;
        /// <summary>
        /// Typed as object, so any value can be stored here; code that reads it must test the
        /// runtime type before casting, and must handle null before anything has been assigned.
        /// </summary>
        private object mCurrentObject;
        /// <summary>
        /// Starts as false. Like mActivating, it is a plain bool with no locking, so it is only
        /// consistent when read and written on the UI thread that owns the window.
        /// </summary>
        private bool mDataLoading;
        /// <summary>
        /// Holds a Control reference, null until assigned. Keeping a reference here keeps that
        /// control reachable until the field is cleared or overwritten.
        /// </summary>
        private Control mNextActivateControl;
        /// <summary>
        /// Null until a DetailForm is assigned. A form kept in a field is not disposed by this
        /// class's Dispose, because it is neither in the components container nor a child control.
        /// </summary>
        private DetailForm mModalForm;
        /// <summary>
        /// A NumericUpDownMessage instance, null until assigned.
        /// </summary>
        private NumericUpDownMessage mNumericUpDownMessage;
        /// <summary>
        /// The justification tooltip texts come in pairs: left, horizontal centre, right and even
        /// each have a plain field and a V field, eight strings in all, every one null until
        /// assigned. A ToolTip shows nothing for a null or empty string.
        /// </summary>
        private string mToolTipJustifyLeft;
        private string mToolTipJustifyLeftV;
        private string mToolTipJustifyHorizontalCenter;
        private string mToolTipJustifyHorizontalCenterV;
        private string mToolTipJustifyRight;
        private string mToolTipJustifyRightV;
        private string mToolTipJustifyEven;
        private string mToolTipJustifyEvenV;
        /// <summary>
        /// A plain string, null until assigned.
        /// </summary>
        private string mLayoutNameKana;

        /// <summary>
        /// アイコンを破棄します。
        /// </summary>
        /// <param name="handle">アイコンのハンドル</param>
        /// <returns>成功した場合は true。</returns>
        [DllImport("user32.dll", EntryPoint = "DestroyIcon", CharSet = CharSet.Auto)]
        private static extern bool DestroyIcon(IntPtr handle);

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        /// <param name="disposing">マネージ リソースが破棄される場合 true、破棄されない場合は false です。</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true only when Dispose() is called explicitly. On the finalizer path it
            // is false, and managed objects such as the container may already have been finalized,
            // so they are touched only in the true case. The null test covers a window whose
            // designer added no components.
            if (disposing && components != null)
            {
                // Disposes every component in the container, such as a registered ToolTip. Child
                // controls do not need to be here, because Control.Dispose in the base classes
                // disposes the Controls collection itself.
                components.Dispose();
            }
            // Runs on both the explicit and finalizer paths and comes last, so the DockContent and
            // Form bases release child controls and the native window handle after this class's
            // components are gone. Leaving it out would keep the window handle alive until process
            // exit.
            base.Dispose(disposing);
        }
    }
}
