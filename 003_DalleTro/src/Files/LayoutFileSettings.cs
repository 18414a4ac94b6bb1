/*
 * Holds a label layout's stored printer, sheet, label-gap, cutter, tax, currency and date-limit
 * settings as public fields, written to XML under the LayoutSettings type name with one element
 * per field. The constructor supplies defaults, and XmlSerializer leaves those in place for any
 * element missing from an older file. The Upgrade methods rewrite values kept in older forms.
 * Correct fills sheet size, sheet type and section heights from the printer defaults that
 * DeviceInfo returns for PrinterNo and InputDeviceType. Calling Upgrade before Correct matters:
 * Upgrade copies whole-number sheet sizes into zero decimal sizes, whereas Correct replaces both
 * dimensions with printer defaults whenever either decimal size is still zero.
 */
namespace DalleTro.Files
{
    using System;
    using System.Xml.Serialization;
    using DalleTro.Elements;
    using DalleTro.PrinterInfos;

    /// <summary>レイアウトファイルの設定。</summary>
    [Serializable]
    [XmlType(TypeName = "LayoutSettings")]
    public class LayoutFileSettings : System.MarshalByRefObject, System.ICloneable
    {
        #region 再設定不要
        /* 値が下記に一覧したもののみ保存する。                     */
        /* ＤｐｉＸ，ＤｐｉＹは自動計算して変数にセットするので保存不要。 */
        [XmlElement(ElementName = "PrinterNo")]
        public int PrinterNo;
        /// <summary>
        /// Together with PrinterNo, this is the key for each DeviceInfo lookup in this class;
        /// printer numbers 21 and 22 also get special handling in UpgradeDepthCommandForSG600R.
        /// </summary>
        [XmlElement(ElementName = "InputDeviceType")]
        public string InputDeviceType;
        [XmlElement(ElementName = "InputDeviceSubtype")]
        public string InputDeviceSubtype;
        [XmlElement(ElementName = "InputDeviceVersion")]
        public string InputDeviceVersion;
        [XmlElement(ElementName = "SheetTypeID")]
        public string SheetTypeId;
        [XmlElement(ElementName = "SheetType")]
        public SheetTypes SheetType;
        [XmlElement(ElementName = "LabelSubType")]
        public LabelSubTypes LabelSubType;

        /// <summary>
        /// Whole-number width kept beside AccurateSheetWidth; Upgrade copies it up when the decimal
        /// value is zero, and Correct rounds a default width back into it.
        /// </summary>
        [XmlElement(ElementName = "SheetWidth")]
        public int SheetWidth;
        [XmlElement(ElementName = "AccurateSheetWidth")]
        public decimal AccurateSheetWidth;
        [XmlElement(ElementName = "SheetHeight")]
        public int SheetHeight;
        [XmlElement(ElementName = "AccurateSheetHeight")]
        public decimal AccurateSheetHeight;
        [XmlElement(ElementName = "AccurateHeadLabelHeight")]
        public decimal AccurateHeadLabelHeight;
        [XmlElement(ElementName = "AccurateTailLabelHeight")]
        public decimal AccurateTailLabelHeight;
        [XmlElement(ElementName = "AccurateSetPrint2Height")]
        public decimal AccurateSetPrint2Height;
        [XmlElement(ElementName = "AccurateSetPrint3Height")]
        public decimal AccurateSetPrint3Height;
        [XmlElement(ElementName = "AccurateSetPrint4Height")]
        public decimal AccurateSetPrint4Height;
        /// <summary>
        /// Correct treats all four section heights as one group and fills them only when every one
        /// of them is zero.
        /// </summary>
        [XmlElement(ElementName = "AccurateSection1Height")]
        public decimal AccurateSection1Height;
        [XmlElement(ElementName = "AccurateSection2Height")]
        public decimal AccurateSection2Height;
        [XmlElement(ElementName = "AccurateSection3Height")]
        public decimal AccurateSection3Height;
        [XmlElement(ElementName = "AccurateSection4Height")]
        public decimal AccurateSection4Height;
        /// <summary>
        /// Cleared by UpgradeNonSeparatorLabel whenever it is set; in the qualifying case that
        /// method also zeroes LabelGapL, LabelGapR and LabelGapV.
        /// </summary>
        [XmlElement(ElementName = "NonSeparatorLabel")]
        public bool NonSeparatorLabel;
        [XmlElement(ElementName = "LabelGapV")]
        public decimal LabelGapV;
        [XmlElement(ElementName = "LabelGapVInput")]
        public decimal LabelGapVInput; // 値は保存しない。
        [XmlElement(ElementName = "LabelGapL")]
        public decimal LabelGapL;
        [XmlElement(ElementName = "LabelGapLInput")]
        public decimal LabelGapLInput; // 値は保存しない。
        [XmlElement(ElementName = "LabelGapR")]
        public decimal LabelGapR;
        [XmlElement(ElementName = "LabelGapRInput")]
        public decimal LabelGapRInput; // 値は保存しない。
        [XmlElement(ElementName = "LabelMarginV")]
        public decimal LabelMarginV;
        [XmlElement(ElementName = "LabelMarginVInput")]
        public decimal LabelMarginVInput; // 値は保存しない。
        [XmlElement(ElementName = "OffsetX")]
        public decimal OffsetX;
        [XmlElement(ElementName = "OffsetY")]
        public decimal OffsetY;
        [XmlElement(ElementName = "PrintDirection")]
        public PrintDirections PrintDirection;
        [XmlElement(ElementName = "CutPosition")]
        public decimal CutPosition;

        [XmlElement(ElementName = "IsDepthEnabled")]
        public bool IsDepthEnabled;
        /// <summary>
        /// Holds an index rather than a measured value: the depth upgrade sets it to the device's
        /// DepthDefaultIndex.
        /// </summary>
        [XmlElement(ElementName = "Depth")]
        public int Depth;
        [XmlElement(ElementName = "IsSpeedEnabled")]
        public bool IsSpeedEnabled;
        [XmlElement(ElementName = "Speed")]
        public int Speed;

        [XmlElement(ElementName = "IsSortingMark")]
        public bool IsSortingMark;
        /// <summary>
        /// EjectionCut as a cutter action is an older form that Upgrade turns into NoCut plus the
        /// EjectionCut flag.
        /// </summary>
        [XmlElement(ElementName = "CutterAction")]
        public CutterActions CutterAction;
        [XmlElement(ElementName = "CutSheets")]
        public int CutSheets;
        [XmlElement(ElementName = "EjectionCut")]
        public bool EjectionCut;
        [XmlElement(ElementName = "SheetRotation")]
        public SheetRotationTypes SheetRotation;

        [XmlElement(ElementName = "RateType")]
        public RateTypes RateType; // 税率設定方法  0:変更しない  1:税率ＸＸ％  2:税込価格
        [XmlElement(ElementName = "TaxRate")]
        public decimal TaxRate;  // デフォルト税率
        [XmlElement(ElementName = "TaxRate2")]
        public decimal TaxRate2;   // 複数税率レイアウト用
        [XmlElement(ElementName = "DiscountRate")]
        public decimal DiscountRate; // ディスカウント率
        /// <summary>
        /// Both the constructor and UpgradeUsedRateTypesLayout set this to Layout.
        /// </summary>
        [XmlElement(ElementName = "UsedRateType")]
        public UsedRateTypes UsedRateType; // レイアウト指定か共通指定か
        [XmlElement(ElementName = "IsMultipleTaxRate")]
        public bool IsMultipleTaxRate; // 複数税率印字利用フラグ

        [XmlElement(ElementName = "CurrencySymbol")]
        public string CurrencySymbol;            // 通貨記号
        [XmlElement(ElementName = "CurrencyDecimalSeparator")]
        public string CurrencyDecimalSeparator;    // 小数位記号
        [XmlElement(ElementName = "CurrencyGroupSeparator")]
        public string CurrencyGroupSeparator;    // 桁区切り記号

        [XmlElement(ElementName = "ZeroPricePrinting")]
        public bool ZeroPricePrinting;            // 価格ゼロ印字
        [XmlElement(ElementName = "FontEmbedding")]
        public bool FontEmbedding;            // フォント埋め込み
        [XmlElement(ElementName = "PrintPages")]
        public int PrintPages;    // 印刷部数

        //<!-- 期間計算情報設定 -->
        [XmlElement(ElementName = "BaseDateUpperLimitChangeFlg")]
        public bool BaseDateUpperLimitChangeFlg;              // 上限計算基準日
        [XmlElement(ElementName = "BaseDateLowerLimitChangeFlg")]
        public bool BaseDateLowerLimitChangeFlg;              // 下限計算基準日
        [XmlElement(ElementName = "SpecifiedUnit")]
        public SpecifiedUnit SpecifiedUnit;                           // 単位指定
        [XmlElement(ElementName = "UpperLimitCheck")]
        public bool UpperLimitCheck;                          // 上限チェック有無
        /// <summary>
        /// Starts as Fixed, with UpperLimitValue 0 and an empty reference field name; the
        /// lower-limit fields start the same way.
        /// </summary>
        [XmlElement(ElementName = "UpperLimitCheckType")]
        public DateTimeAddValueInputRangeTypes UpperLimitCheckType; // 上限チェック種別
        [XmlElement(ElementName = "UpperLimitValue")]
        public int UpperLimitValue;                           // 上限固定値
        [XmlElement(ElementName = "UpperLimitReferenceFieldName")]
        public string UpperLimitReferenceFieldName;               // 上限の他項目名
        [XmlElement(ElementName = "LowerLimitCheck")]
        public bool LowerLimitCheck;                      // 下限チェック有無
        [XmlElement(ElementName = "LowerLimitCheckType")]
        public DateTimeAddValueInputRangeTypes
                                LowerLimitCheckType;                  // 下限チェック種別
        [XmlElement(ElementName = "LowerLimitValue")]
        public int LowerLimitValue;                       // 下限固定値
        [XmlElement(ElementName = "LowerLimitReferenceFieldName")]
        public string LowerLimitReferenceFieldName;               // 下限の他項目名
        [XmlElement(ElementName = "SetPrint")]
        public bool SetPrint;                 // セット印刷
        [XmlElement(ElementName = "SetPrintCount")]
        public int SetPrintCount;                           // セット印刷部数
        [XmlElement(ElementName = "HeadLabel")]
        public bool HeadLabel;// レイアウト設定・ヘッドラベル設定  // (8.7.3) (AddNew)
        [XmlElement(ElementName = "TailLabel")]
        public bool TailLabel;// レイアウト設定・テールラベル設定  // (8.7.3) (AddNew)

        #endregion

        #region コンストラクタ
        /// <summary>
        /// Fields not set here keep the language defaults of 0, false or null; sheet sizes and
        /// section heights start at 0, which Correct treats as missing.
        /// </summary>
        public LayoutFileSettings()
        {
            //--------------------
            // 再設定不要
            //--------------------
            this.InputDeviceType = string.Empty;
            this.InputDeviceSubtype = string.Empty;
            this.InputDeviceVersion = string.Empty;
            this.SheetTypeId = string.Empty;
            // ImarkLabel with sub type NotInUse is the starting sheet; Correct may replace both
            // from the device defaults.
            this.SheetType = SheetTypes.ImarkLabel;
            this.LabelSubType = LabelSubTypes.NotInUse;

            // Default gaps are 3 vertical and 1.5 left and right; the matching Input fields stay
            // at 0.
            this.LabelGapV = 3;
            this.LabelGapL = 1.5M;
            this.LabelGapR = 1.5M;
            this.LabelMarginV = 1.5M;

            this.PrintDirection = PrintDirections.Forward;
            this.CutPosition = 5M;

            this.CutterAction = CutterActions.NoCut;
            // CutSheets starts at 1 while cutting itself is off, since CutterAction is NoCut.
            this.CutSheets = 1;
            this.SheetRotation = SheetRotationTypes.Rotation0;

            // Tax defaults to RateTypes.Tax with 8 for both rates; DiscountRate and
            // IsMultipleTaxRate keep their zero and false defaults.
            this.RateType = RateTypes.Tax;
            this.TaxRate = 8M;
            this.TaxRate2 = 8M;
            this.UsedRateType = UsedRateTypes.Layout;

            this.CurrencySymbol = string.Empty;
            this.CurrencyDecimalSeparator = string.Empty;
            this.CurrencyGroupSeparator = string.Empty;
            this.PrintPages = 1;

            this.SpecifiedUnit = SpecifiedUnit.Days;
            this.UpperLimitCheckType = DateTimeAddValueInputRangeTypes.Fixed;
            this.UpperLimitValue = 0;
            this.UpperLimitReferenceFieldName = "";
            this.LowerLimitCheckType = DateTimeAddValueInputRangeTypes.Fixed;
            this.LowerLimitValue = 0;
            this.LowerLimitReferenceFieldName = "";

            //--------------------
            // 再設定が必要であるが初期値を設定しておく。
            //--------------------
            this.InputDeviceVersion = "";
            // A set prints two copies by default, though SetPrint itself starts false.
            this.SetPrintCount = 2;
        }

        #endregion

        #region ICloneable メンバー
        /// <summary>オブジェクトの複製を作成します。</summary>
        public Object Clone()
        {
            // MarshalByRefObject.MemberwiseClone(false) makes a shallow copy in which each field's
            // value is copied as is; passing false gives the copy its own identity instead of the
            // original's.
            var copy = this.MemberwiseClone(false);
            return copy;
        }

        #endregion

        /// <summary>レイアウトファイルのアップグレード処理。</summary>
        public void Upgrade()
        {
            // カッターオプション＝排出カット  →  カッターオプション＝カットしない／排出カット＝する  // (6.1.2) (AddNew)
            switch (this.CutterAction)
            {
                // Example: a file saved with CutterAction EjectionCut loads as CutterAction NoCut
                // with EjectionCut true; any other action is left as it is.
                case CutterActions.EjectionCut:
                    this.EjectionCut = true;
                    this.CutterAction = CutterActions.NoCut;
                    break;
            }

            // 用紙高さ
            if (this.AccurateSheetHeight == 0.0M && this.SheetHeight > 0)
            {
                // The copy happens only for a zero decimal height with a positive whole height:
                // SheetHeight 40 with AccurateSheetHeight 0 gives 40. A file with both values at
                // zero is left for Correct.
                this.AccurateSheetHeight = this.SheetHeight;
            }

            // 用紙幅
            if (this.AccurateSheetWidth == 0.0M && this.SheetWidth > 0)
            {
                // Width follows the same rule as height.
                this.AccurateSheetWidth = this.SheetWidth;
            }
        }

        /// <summary>従来機種でチェック範囲外の設定を修正する。</summary>
        public void UpgradeDepthCommandForSG600R()
        {
            switch (this.PrinterNo)
            {
                // Only printer numbers 21 and 22 are affected; any other PrinterNo leaves the
                // depth settings unchanged.
                case 21: // SG-600R
                case 22: // SG-900R
                    var printerinfo = DeviceInfo.GetDeviceInfo(this.PrinterNo, this.InputDeviceType)?.PrinterInfo;
                    // Depth control is switched off even when no device info is found; Depth is
                    // reset to the default index only when the info is found.
                    this.IsDepthEnabled = false;
                    if (printerinfo != null)
                    {
                        this.Depth = printerinfo.OperationInfo.DepthDefaultIndex;
                    }
                    break;
            }
        }

        /// <summary>【税率設定方法】デフォルト以外を使用していたライアウトでは「レイアウトに保存した値を使用する」を設定する // (8.3.2) (AddNew)</summary>
        public void UpgradeUsedRateTypesLayout()
        {
            // Unconditional: it sets Layout whatever the current value is, so the caller decides
            // which files to apply it to.
            this.UsedRateType = UsedRateTypes.Layout;
        }

        /// <summary>ノンセパレーターラベル設定を見直す。</summary>
        public void UpgradeNonSeparatorLabel()
        {
            // ノンセパレーターラベル対応なら、
            bool upgradeNonSeparatorLabel;
            // 用紙タイプが「ラベル」で、サブタイプが「バーラベ固定」以外なら、
            var printerinfo = DeviceInfo.GetDeviceInfo(this.PrinterNo, this.InputDeviceType)?.PrinterInfo;
            // The flag is true only when the device is known and allows non-separator labels, the
            // sheet type is ImarkLabel and the sub type is not BarlabeFixed; every other path sets
            // it to false.
            if (printerinfo?.SheetInfo.IsAvailableNonSeparatorLabel == true)
            {
                if (this.SheetType == SheetTypes.ImarkLabel)
                {
                    upgradeNonSeparatorLabel = !(this.LabelSubType == LabelSubTypes.BarlabeFixed);
                }
                else
                {
                    upgradeNonSeparatorLabel = false;
                }
            }
            else
            {
                upgradeNonSeparatorLabel = false;
            }

            // ノンセパレーターラベル設定が使用されていれば、
            if (this.NonSeparatorLabel)
            {
                // 長い「ノンセパレーターラベル」を短く変更したことにより、
                // ノンセパを使用していない機種で、ノンセパ設定は解除して、
                // 他のラベルギャップは通常値に戻す。
                this.NonSeparatorLabel = false;
                // Example: NonSeparatorLabel true on a qualifying device and sheet ends with the
                // flag false and gaps L, R and V at 0. On any other device or sheet, only the flag
                // is cleared and the stored gaps stay.
                if (upgradeNonSeparatorLabel)
                {
                    this.LabelGapL = 0;
                    this.LabelGapR = 0;
                    this.LabelGapV = 0;
                }
            }
        }

        /// <summary>仕様が変わったことにより変化が必要な情報。</summary>
        public void Correct()
        {
            // 機種探索
            var deviceInfo = DeviceInfo.GetDeviceInfo(this.PrinterNo, this.InputDeviceType);
            // With no matching device nothing here changes, so sizes left at zero stay zero.
            if (deviceInfo != null)
            {
                var sheetInfo = deviceInfo.PrinterInfo.SheetInfo;
                //--------------------
                // 高さ
                //--------------------
                if(this.AccurateSheetHeight == 0.0M || this.AccurateSheetWidth == 0.0M)
                {
                    // 初期値を設定する。
                    this.SheetType = sheetInfo.TypeDefault;
                    // If either decimal dimension is zero, both dimensions and the sheet type and
                    // sub type are replaced together, so a known width is overwritten when only
                    // the height is missing.
                    this.LabelSubType = sheetInfo.LabelSubTypeDefault;
                    this.AccurateSheetHeight = sheetInfo.HeightDefault;
                    // The whole-number copies round half away from zero: a default of 40.5 gives
                    // 41, and 25.4 gives 25.
                    this.SheetHeight = (int)System.Math.Round(sheetInfo.HeightDefault, 0, System.MidpointRounding.AwayFromZero);
                    this.AccurateSheetWidth = sheetInfo.WidthDefault;
                    this.SheetWidth = (int)System.Math.Round(sheetInfo.WidthDefault, 0, System.MidpointRounding.AwayFromZero);
                }

                //--------------------
                // ラベルセクション高さ
                // レイアウトデータバージョン “０” で保存されたレイアウトデータにはラベルセクション高さにデータが設定されていないので、
                // ラベルセクション高さ = ０ でかつ その他のラベルセクション高さ = ０ の場合、
                // ラベルセクション高さに初期値を設定する。
                //--------------------
                if (this.AccurateSection1Height == 0.0M && this.AccurateSection2Height == 0.0M && this.AccurateSection3Height == 0.0M && this.AccurateSection4Height == 0.0M)
                {
                    // If even one section height is non-zero, none is changed, so the others may
                    // remain zero.
                    this.AccurateSection1Height = sheetInfo.SectionHeightDefault;
                    this.AccurateSection2Height = sheetInfo.SectionHeightDefault;
                    this.AccurateSection3Height = sheetInfo.SectionHeightDefault;
                    this.AccurateSection4Height = sheetInfo.SectionHeightDefault;
                }

                //--------------------
                // 特別なケース
                //--------------------
                switch (this.LabelSubType)
                {
                    // This runs after the defaults above, so a sub type just taken from the device
                    // defaults is remapped as well.
                    case LabelSubTypes.NotSensorPos:    // バージョン２では、該当ケースは値を移動。
                        this.SheetType = SheetTypes.NotSensorPos;
                        this.LabelSubType = LabelSubTypes.NotInUse;
                        break;
                    case LabelSubTypes.NotSensorSize:   // バージョン２では、該当ケースは値を移動。
                        this.SheetType = SheetTypes.NotSensorSize;
                        this.LabelSubType = LabelSubTypes.NotInUse;
                        break;
                }
            }
        }
    }
}
