/*
 * Declares the controls and state of a Windows Forms settings dialog. A tab control holds pages
 * for printer, sheet, layout, rate, currency, base-date, function and other settings, which carry
 * labels, combo boxes, check boxes, radio buttons, numeric boxes and pictures. Next to the
 * controls, private fields keep project values such as the layout settings, barcode search mode,
 * variable tax rates, previous printer info and read-only flag, plus lists of TabPage objects for
 * direct and wizard-style access. Dispose releases the component container and then hands off to
 * the base Form disposal.
 */
using System;
using System.Windows.Forms;
using DalleTro.Files;
using DalleTro;
using DalleTro.Elements;
using DalleTro.Projects;
using System.Collections.Generic;
using DalleTro.PrinterInfos;
using LayoutSettings = DalleTro.Elements.LayoutSettings;

namespace SylaRio
{
    /// <summary>
    /// 基本設定ダイアログ
    /// </summary>
    public partial class BasicSettingsDialog : Form
    {
        #region Define

        /// <summary>
        /// ラベルサブタイプ説明画像ファイル名
        /// </summary>
        private const string LabelSubTypeDescriptionBitmapFileName = "LabelSubTypeDescription.bmp";

        /// <summary>
        /// レイアウトタイプ説明画像ファイル名
        /// </summary>
        private const string LayoutTypeDescriptionBitmapFileName = "LayoutTypeSelection.bmp";
        #endregion

        #region Controls

        /// <summary>
        /// Container for non-control components; it can remain null, so Dispose checks it before
        /// releasing anything it holds.
        /// </summary>
        private System.ComponentModel.IContainer components;
        /// <summary>
        /// Tab control for the settings pages; mDefaultPage names a page type and mTabPages and
        /// mWizardPages hold TabPage objects, the same type as the page fields declared below.
        /// </summary>
        private TabControl tabControlSettings;
        /// <summary>
        /// Each settings page has its own TabPage field, the same type that mTabPages and
        /// mWizardPages store, so a page can be reached by field or through those lists.
        /// </summary>
        private TabPage tabPagePrinter;
        private TabPage tabPageSheet;
        private Button buttonOK;
        private Button buttonCancel;
        private Label labelPrinter;
        private ComboBox comboBoxSheetType;
        private Label labelSheetType;
        private GroupBox groupBoxSheetSize;
        private Label labelHeight;
        private Label labelWidthUnit;
        private Label labelWidth;
        private Label labelHeightUnit;
        private Button buttonSheetDetail;
        private Label labelSensorType;
        /// <summary>
        /// Sensor type choices; mComboBoxSensorTypeItems is typed List&lt;Object&gt;, matching the
        /// object-typed items a ComboBox accepts, so its entries are not limited to strings.
        /// </summary>
        private ComboBox comboBoxSensorType;
        /// <summary>
        /// List of printers; mPreviousPrinterInfo holds a PrinterInfo as a separate value from
        /// whatever row is selected in this view.
        /// </summary>
        private ListView listViewPrinter;
        private TabPage tabPageLayout;
        private ComboBox comboBoxLayoutType;
        private Label labelLayoutType;
        private CheckBox checkBoxUnvisible;
        private TabPage tabPageRate;
        private RadioButton radioButtonTaxRate;
        private RadioButton radioButtonDiscountRate;
        private Label labelDiscountRateUnit;
        private Label labelTaxRateUnit;
        /// <summary>
        /// NumericUpDown values are decimal, the same type as tax-rate fields such as
        /// mValiableTaxRate1, so values pass between them without conversion; assigning a Value
        /// outside the box's Minimum and Maximum throws ArgumentOutOfRangeException.
        /// </summary>
        private NumericUpDown numericUpDownDiscountRate;
        private NumericUpDown numericUpDownTaxRate;
        /// <summary>
        /// Sheet height and width; each has its own unit label field, so the number and its unit
        /// text live in separate controls and both must be updated if the unit changes.
        /// </summary>
        private NumericUpDown numericUpDownHeight;
        private NumericUpDown numericUpDownWidth;
        private PictureBox pictureBoxFigure;
        private TabPage tabPageFunction;
        private TabPage tabPageProjectType;
        private Label labelProjectType;
        private ComboBox comboBoxLayoutType2;
        private RadioButton radioButtonLayout;
        private RadioButton radioButtonPresetTable;
        private ComboBox comboBoxInputDevice;
        private TabPage tabPageCurrency;
        private ComboBox comboBoxCurrencySymbol;
        private Label labelGroupSeparator;
        private Label labelDecimalSeparator;
        private Label labelCurrencySymbol;
        private ComboBox comboBoxGroupSeparator;
        private ComboBox comboBoxDecimalSeparator;
        private TabPage tabPageDataOutputOption;
        private TextBox textBoxFeature;
        private Label labelFeature;
        private Label labelWarning;
        private ComboBox comboBoxFirmwareVersion;
        private Label labelFirmwareVersion;
        private ComboBox comboBoxDeviceType;
        private Label labelDeviceType;
        private CheckBox checkBoxUseDataJoinedItemForSearchBarcode;
        private Label labelDescription;
        private CheckBox checkBoxZeroPricePrinting;
        private CheckBox checkBoxDateTimeAdditionalDayAsOrdinal;
        private PictureBox pictureBoxLabelSubTypeDescription;
        private GroupBox groupBoxIntermediateImark;
        private Label labelSection4;
        private Label labelSection3;
        private Label labelSection2;
        private Label labelSection1;
        /// <summary>
        /// Four section height boxes, each with its own label and unit label; the four sets are
        /// declared separately, so a change to one section's controls has to be repeated for the
        /// others.
        /// </summary>
        private NumericUpDown numericUpDownSection4Height;
        private Label labelSection4HeightUnit;
        private Label labelSection4Height;
        private NumericUpDown numericUpDownSection3Height;
        private Label labelSection3HeightUnit;
        private Label labelSection3Height;
        private NumericUpDown numericUpDownSection2Height;
        private Label labelSection2HeightUnit;
        private Label labelSection2Height;
        private NumericUpDown numericUpDownSection1Height;
        private Label labelSection1HeightUnit;
        private Label labelSection1Height;
        private GroupBox groupBoxCategory;
        private RadioButton radioButtonCategory3;
        private RadioButton radioButtonCategory2;
        private RadioButton radioButtonCategory1;
        private RadioButton radioButtonCategory0;
        private GroupBox groupBoxSearchBarcode;
        private RadioButton radioButtonSelectPresetTableField;
        private RadioButton radioButtonCompatibilityModeByFItoolPRO;
        private CheckBox checkBoxSelectMultipleLayout;
        private TabPage tabPageCommonSettings;
        private Label labelVariableTaxRateUnit2;
        private Label labelVariableTaxRateUnit;
        private Label labelVariableTaxRate2;
        private Label labelVariableTaxRate;
        /// <summary>
        /// Two variable tax rate boxes; the fields mValiableTaxRate1 and mValiableTaxRate2 start at
        /// 5 and 8, so a box whose range excluded 5 or 8 would throw if one of those starting
        /// values were assigned to its Value.
        /// </summary>
        private NumericUpDown numericUpDownVariableTaxRate2;
        private NumericUpDown numericUpDownVariableTaxRate;
        private GroupBox groupBoxVariableTaxRate;
        private CheckBox checkBoxIsMultiTaxRate;
        private CheckBox checkBoxIsReferenceCommonSettingsTaxRate;
        private Label labelMultiTaxRateUnit;
        private NumericUpDown numericUpDownMultiTaxRate;
        private Label labelMultiTaxRate;
        private Label labelTaxRate;
        private TabPage tabPageBaseDate;
        /// <summary>
        /// Lower limit check controls: a check box, radio buttons for a fixed or a reference
        /// choice, and a reference combo box; the upper limit set below has the same shape, so
        /// changes to one usually apply to the other.
        /// </summary>
        private ComboBox comboBoxLowerLimitCheckReference;
        private RadioButton radioButtonLowerLimitCheckReference;
        private RadioButton radioButtonLowerLimitCheckFixed;
        private CheckBox checkBoxLowerLimitCheck;
        private ComboBox comboBoxUpperLimitCheckReference;
        private RadioButton radioButtonUpperLimitCheckReference;
        private RadioButton radioButtonUpperLimitCheckFixed;
        private CheckBox checkBoxUpperLimitCheck;
        private ComboBox comboBoxSpecifiedUnit;
        private Label labelSpecifiedUnit;
        /// <summary>
        /// Panels for the upper and lower limit parts; a Windows Forms radio button only unchecks
        /// other radio buttons with the same parent, so the container each pair sits in decides
        /// whether they switch together.
        /// </summary>
        private Panel panelUpperLimit;
        private Panel panelLowerLimit;
        private TabPage tabPageExpandedFunction;
        private CheckBox checkBoxConnectionToPeripheralUse;
        private Label labelBaseDateTemporaryChangeRange;
        private PictureBox pictureBoxBaseDateExplanation;
        private Label labelBaseDateExplanation;
        private NumericUpDown numericUpDownUpperLimitCheck;
        private NumericUpDown numericUpDownLowerLimitCheck;
        private Label labelUpperDay;
        private Label labelMinusOneDay;
        private Label labelOneDay;
        private Label labelBasaDateLowerLimit;
        private Label labelBaseDateUpperLimit;
        private Label labelLowerDay;
        private Label labelBaseDateExample;
        private Panel panel1;
        private Label labelLowerLimitWarning;
        private PictureBox pictureBoxLowerLimitWarning;
        private TabPage tabPageToughArmSettings;
        private RadioButton radioButtonTopPaste;
        private RadioButton radioButtonBottomPaste;
        private Label labelSprayTimerUnit;
        private Label labelCrimpingTimerUnit;
        /// <summary>
        /// Spray timer, crimping timer and conveyor speed are numeric boxes, each paired with a
        /// separate unit label; like every NumericUpDown, their decimal Value is held within the
        /// box's range.
        /// </summary>
        private NumericUpDown numericUpDownSprayTimerValue;
        private NumericUpDown numericUpDownCrimpingTimerValue;
        private ComboBox comboBoxPasteMethodValue;
        private Label labelConveyorSpeedValueUnit;
        private NumericUpDown numericUpDownConveyorSpeedValue;
        private Label labelSprayTimer;
        private Label labelCrimpingTimer;
        private Label labelPasteMethod;
        private Label labelSettingDirection;
        private Label labelConveyorSpeed;
        private RadioButton radioButtonRightFlow;
        private RadioButton radioButtonLeftFlow;
        private GroupBox groupBoxConveyorFlow;
        private Label labelConveyorFlow;
        private CheckBox checkBoxUseContainerMasterTable;
        private GroupBox groupBoxContainerMasterCommonSetting;
        private Label labelUseContainerMasterTable;
        private Panel panelSettingDirection;
        private Panel panelConveyorFlow;
        private CheckBox checkBoxSearchByMultipleKeywords;
        private CheckBox checkBoxSaveSelectedLayout;
        private Label lblClearTimingInputValue;
        private ComboBox comboBoxClearTimingSelectedLayout;
        private PictureBox pictureBoxWarning;
        /// <summary>
        /// The expanded parameter edit button and check box sit alongside the public field
        /// mExpandedParameterUse and mTempExpandedParameterFile; the check box state and the field
        /// are separate values, so they stay in step only where code copies one to the other.
        /// </summary>
        private Button buttonExpandedParameterEdit;
        private CheckBox checkBoxExpandedParameterUse;

        #endregion

        #region Fields

        /// <summary>
        /// プロジェクト 設定タイプ
        /// </summary>
        private SettingTypes mType;

        /// <summary>
        /// 出力ユニット設定
        /// </summary>
        private LayoutSettings mLayoutSettings;

        /// <summary>
        /// プリセットテーブルプロジェクトかどうか
        /// </summary>
        private bool mIsPresetTableProject;

        /// <summary>
        /// 日時設定の日を序数表記にするか
        /// </summary>
        private bool mDateTimeAdditionalDayAsOrdinal;

        /// <summary>
        /// バーコード検索データで商品データの情報を補う
        /// </summary>
        private bool mUseDataJoinedItemForSearchBarcode;

        /// <summary>
        /// カテゴリ項目の再帰呼び出し回数
        /// </summary>
        private int mCategoryRecursiveCount;

        /// <summary>
        /// 複数レイアウトの選択
        /// </summary>
        private bool mSelectMultipleLayout;

        /// <summary>
        /// レイアウト選択保存
        /// </summary>
        private bool mSelectedLayout;

        /// <summary>
        /// クリアタイミング レイアウト選択値
        /// </summary>
        private ClearTimingSequenceTypes mClearTimingSelectedLayout;

        /// <summary>
        /// バーコード検索モード
        /// </summary>
        private SearchBarcodeModes mSearchBarcodeMode;

        /// <summary>
        /// 複数キーワードによる検索かどうか
        /// </summary>
        private bool mSearchByMultipleKeywords;

        /// <summary>
        /// 可変税率１
        /// </summary>
        private Decimal mValiableTaxRate1 = 5M;

        /// <summary>
        /// 可変税率２
        /// </summary>
        private Decimal mValiableTaxRate2 = 8M;

        /// <summary>
        /// 周辺機器接続使用
        /// </summary>
        public bool mConnectionToPeripheralUse;

        /// <summary>
        /// 入力デバイスバージョン
        /// </summary>
        private string mInputDeviceVersion = null;

        /// <summary>
        /// 全レイアウトアイテムリスト
        /// </summary>
        private IList<LayoutItem> mAllLayoutItems;

        /// <summary>
        /// カッターの値を交換固有品の設定値で上書きすることがあるが、このToolのUI上の名称値を保持する。判定用はmCutterValue
        /// </summary>
        private bool mCutterDefaultSet = false;

        /// <summary>
        /// 拡張商品名を使用するかどうか
        /// </summary>
        public bool mExpandedParameterUse;

        /// <summary>
        /// 連結主レイアウト 固有品設定オブジェクト
        /// </summary>
        private SettingContainMaster mSettingContainMaster;

        #endregion

        #region リソースデザイナに対応させるためパブリック修飾子。ロジック的には不要。

        /// <summary>
        /// プリセットテーブル情報（プロジェクト属性）
        /// </summary>
        public ProjectPresetTable mPresetTable;

        #endregion

        /// <summary>
        /// プリンタ情報（プロジェクト属性）
        /// </summary>
        private PrinterInfo mPreviousPrinterInfo;

        /// <summary>
        /// ページインデックスリスト（直接アクセスの場合のみここを参照）
        /// </summary>
        /// <remarks>多言語対応路C#リソースデザイナの対応問題で要素数を調整するロジックに変更した際、逆にここも使うようにした。</remarks>
        private List<TabPage> mTabPages;

        /// <summary>
        /// ウィザード形式での対象ページリスト
        /// </summary>
        /// <remarks>多言語対応路C#リソースデザイナの対応問題で要素数を調整するロジックに変更した際、逆にここも使うようにした。</remarks>
        private List<TabPage> mWizardPages;

        /// <summary>
        /// ダイアログオープン時に選択するページ
        /// </summary>
        private TabPageTypes mDefaultPage;

        /// <summary>
        /// センサータイプコンボボックスアイテム
        /// </summary>
        private List<Object> mComboBoxSensorTypeItems;

        /// <summary>
        /// 一時拡張商品名ファイル（他プロジェクト等の設定を保存しておき、キャンセルされたら設定を戻すために保持）
        /// </summary>
        private TemporaryExpandedParameterFile mTempExpandedParameterFile;

        /// <summary>
        /// 機器種別（エラー表示用の文字列）
        /// </summary>
        private string mDeviceTypeString;

        /// <summary>
        /// 編集可能かどうか
        /// </summary>
        /// <remarks>trueならロードしてもEnableをfalseにするのみ、falseならロードしない。（LorveVelRepなど）</remarks>
        private bool mReadOnly;

        #region Dispose

        /// <summary>
        /// リソースが使用されているかを判断し、明示的なリソース破棄が必要かどうか。
        /// </summary>
        /// <param name="disposing">マネージリソースまで解放するか存否。</param>
        protected override void Dispose(bool disposing)
        {
            // disposing is true for a call through Dispose() and false from the finalizer, when
            // other managed objects may already be finalized, so the container is touched only in
            // the first case; the null check covers a form that never created a container.
            if (disposing && (components != null))
            {
                // Disposing the container disposes every component that was added to it.
                components.Dispose();
            }
            // Runs whether or not disposing is true, so the base Form still releases its window
            // handle and its own resources; leaving it out would leak them.
            base.Dispose(disposing);
        }

        #endregion
    }
}
