/*
 * Exposes a barcode layout item's bar widths and ratio, check digit handling, OCR output and
 * start/stop characters as property-grid properties. Values are read from and written to the
 * barcode file item held in mLayoutFileItem, and are narrowed by the printer's barcode
 * capabilities from BarcodeInfo. Setters share one pattern: skip when the stored value is
 * unchanged, open an undo transaction, validate, write through SetFieldValue, call SetSize and
 * commit in a finally block. Several getters chain: IsEnabledStartChar reads StartStopChar,
 * StartStopChar reads CheckDigitBehavior, and CheckDigitBehavior reads
 * IsEnabledCheckDigitBehavior. A referenced barcode field supplies CheckDigitBehavior,
 * StartStopChar and StartChar unless TableConversion is set.
 */
using System;
using System.Drawing.Design;
using System.ComponentModel;


using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.PrinterInfos;
using DalleTro.Language;
using DalleTro.Undo;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    #region LayoutItemBarcode
    /// <summary>実行部</summary>
    /// <remarks>
    /// バーコードのレイアウト要素
    /// </remarks>
    public partial class LayoutItemBarcode : LayoutItemField
    {
        #region field／コンストラクタ

        #endregion

        #region 属性アクセス部

        /// <summary>バーの高さドット単位最大値</summary>
        [Browsable(false)]
        public int BarHeightDotMax
        {
            // When this item has no barcode info of its own, the getter borrows the JAN13 entry
            // from PrinterInfo so that a height limit can still be given. If neither source
            // exists, the maximum falls back to BarHeightDotMin, which leaves a range of exactly
            // one allowed value.
            get
            {
                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    PrinterInfo printerInfo = PrinterInfo;
                    if (printerInfo != null)
                    {
                        // GetBarcode's result is checked for null below, so a printer without a
                        // JAN13 entry also ends in the BarHeightDotMin fallback.
                        barcodeInfo = printerInfo.GetBarcode(BarcodeTypes.JAN13);
                    }
                }

                int barHeightDotMax;
                if (barcodeInfo != null)
                {
                    barHeightDotMax = barcodeInfo.HeightMax;
                }
                else
                {
                    // With no barcode info, max equals min. For example, if BarHeightDotMin is 10,
                    // the allowed range becomes 10..10.
                    barHeightDotMax = BarHeightDotMin;
                }

                return barHeightDotMax;
            }
        }

        /// <summary>バーレシオを選択可能か</summary>
        [Browsable(false)]
        public bool IsAvailableRatio
        {
            // True when the printer offers at least one bar ratio: fixed 1:2, 1:3, 2:5 or an
            // arbitrary ratio. With no barcode info, no ratio can be chosen.
            get
            {
                bool ret;
                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    ret = false;
                }
                else
                {
                    // Starting from false and OR-ing each flag in turn gives the OR of the four
                    // flags. For example, only IsAvailableRatioAny set still yields true.
                    ret = false;
                    ret = ret || barcodeInfo.IsAvailableRatio1_2;
                    ret = ret || barcodeInfo.IsAvailableRatio1_3;
                    ret = ret || barcodeInfo.IsAvailableRatio2_5;
                    ret = ret || barcodeInfo.IsAvailableRatioAny;
                }

                return ret;
            }
        }

        [LocalizedCategory("DisplayNameBarcodeCategoryBarRatio")]
        [LocalizedDisplayName("DisplayNameBarcodeBarRatio")]
        public BarRatioTypes BarRatio
        {
            // Reads the stored ratio directly, with no reference-field or printer-capability
            // filtering.
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).BarRatio;
            }
            // The setter validates the new ratio before recording it. It writes the ratio onto the
            // file item for a trial, builds the default barcode string under that ratio, checks it
            // in design mode and then restores the old ratio. Only after that is the change made
            // through SetFieldValue with the undo transaction.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                BarRatioTypes oldBarRatio = layoutFileBarcode.BarRatio;
                if (oldBarRatio != value)
                {
                    {
                        // The transaction is opened before the trial. The outer finally therefore
                        // closes it even if the trial validation throws.
                        LayoutUndoTransaction uTrans = StartTransaction();
                        try
                        {
                            try
                            {
                                // This is a direct write that bypasses the transaction. Its only
                                // purpose is to let GetDefaultValue and IsValidBarcodeString see
                                // the new ratio.
                                layoutFileBarcode.BarRatio = value;
                                string data = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);
                                // The setter carries on to the undoable write unless
                                // GetDefaultValue or this check throws. An exception leaves the
                                // setter after the inner finally has restored the old ratio.
                                EditBarcode.IsValidBarcodeString(data, this, EditMode.Design);
                            }
                            finally
                            {
                                // Restoring here guarantees that the file item still holds
                                // oldBarRatio when SetFieldValue runs. The transaction then
                                // receives the real old-to-new change, whether or not the trial
                                // succeeded.
                                layoutFileBarcode.BarRatio = oldBarRatio;
                            }

                            SetFieldValue(uTrans, mLayoutFileItem, "BarRatio", value);

                            // SetSize is called after the write so that it works from the new
                            // ratio.
                            SetSize();
                        }
                        finally
                        {
                            // Commit sits in a finally block, so the transaction is closed on both
                            // the success path and the exception path.
                            CommitTransaction(uTrans);
                        }
                    }
                }
            }
        }

        [LocalizedCategory("DisplayNameBarcodeCategoryBarRatio")]
        [LocalizedDisplayName("DisplayNameBarcodeNarrowSpace")]
        public int NarrowSpace
        {
            // Same trial-then-write pattern as BarRatio, with one addition. CheckInputNarrowSpace
            // first checks the value against this property's descriptor. That check runs inside
            // the transaction's try, so a rejected value still reaches CommitTransaction with
            // nothing written.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                int oldValue = layoutFileBarcode.NarrowSpace;
                if (oldValue != value)
                {
                    {
                        LayoutUndoTransaction uTrans = StartTransaction();
                        try
                        {
                            PropertyDescriptor propTarget = TypeDescriptorUtility.GetProperty(this, "NarrowSpace", false);
                            // The range check runs before the trial write, so an out-of-range
                            // value never touches the file item.
                            PropertyInputCheck.CheckInputNarrowSpace(value, this, propTarget);

                            try
                            {
                                // Temporary write used only to build and validate the default
                                // barcode string with the new narrow space. The finally below
                                // undoes it.
                                layoutFileBarcode.NarrowSpace = value;
                                string data = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);
                                EditBarcode.IsValidBarcodeString(data, this, EditMode.Design);
                            }
                            finally
                            {
                                layoutFileBarcode.NarrowSpace = oldValue;
                            }

                            // By this point the file item again holds oldValue, so SetFieldValue
                            // records the change from oldValue to value in uTrans.
                            SetFieldValue(uTrans, mLayoutFileItem, "NarrowSpace", value);

                            SetSize();
                        }
                        finally
                        {
                            CommitTransaction(uTrans);
                        }
                    }
                }
            }
            // Returns the stored narrow space as it is. Whether it currently applies is reported
            // separately by IsEnabledNarrowSpace.
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).NarrowSpace;
            }
        }

        /// <summary>ナロー／ワイド</summary>
        [Browsable(false)]
        public bool IsEnabledNarrowSpace
        {
            // Narrow space is editable only when the printer supports an arbitrary ratio and that
            // ratio is the one selected. For example, with IsAvailableRatioAny true but any
            // BarRatio other than AnyRatio, the result is false.
            get
            {
                bool ret;

                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    ret = false;
                }
                else
                {
                    ret = barcodeInfo.IsAvailableRatioAny && BarRatio == BarRatioTypes.AnyRatio;
                }

                return ret;
            }
        }

        /// <summary>ナロー／ワイド</summary>
        [Browsable(false)]
        public int NarrowSpaceMin
        {
            get
            {
                // Fixed lower bound of 1. All four bar width properties in this file use this same
                // minimum.
                return 1;
            }
        }

        /// <summary>ナロー／ワイド</summary>
        [Browsable(false)]
        public int NarrowSpaceMax
        {
            // Upper bound from the printer's barcode info. With no info it equals NarrowSpaceMin,
            // giving the range 1..1.
            get
            {
                int narrowSpaceMax;
                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    narrowSpaceMax = NarrowSpaceMin;
                }
                else
                {
                    narrowSpaceMax = barcodeInfo.NarrowSpaceMax;
                }

                return narrowSpaceMax;
            }
        }

        [LocalizedCategory("DisplayNameBarcodeCategoryBarRatio")]
        [LocalizedDisplayName("DisplayNameBarcodeWideSpace")]
        public int WideSpace
        {
            // Same sequence as NarrowSpace: a range check by CheckInputWideSpace, a trial write
            // with validation of the default barcode string, restore, undoable write, SetSize and
            // commit.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                int oldValue = layoutFileBarcode.WideSpace;

                if (oldValue != value)
                {
                    {
                        LayoutUndoTransaction uTrans = StartTransaction();
                        try
                        {
                            PropertyDescriptor propTarget = TypeDescriptorUtility.GetProperty(this, "WideSpace", false);
                            PropertyInputCheck.CheckInputWideSpace(value, this, propTarget);

                            try
                            {
                                // Temporary write so that GetDefaultValue and IsValidBarcodeString
                                // see the new wide space. It is reverted in the finally block.
                                layoutFileBarcode.WideSpace = value;

                                string data = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);
                                EditBarcode.IsValidBarcodeString(data, this, EditMode.Design);
                            }
                            finally
                            {
                                layoutFileBarcode.WideSpace = oldValue;
                            }

                            // Recorded only after the restore, so the undo entry runs from
                            // oldValue to value.
                            SetFieldValue(uTrans, mLayoutFileItem, "WideSpace", value);

                            SetSize();
                        }
                        finally
                        {
                            CommitTransaction(uTrans);
                        }
                    }
                }
            }
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).WideSpace;
            }
        }

        [Browsable(false)]
        public bool IsEnabledWideSpace
        {
            // Uses exactly the same test as IsEnabledNarrowSpace, IsEnabledNarrowBar and
            // IsEnabledWideBar. All four width fields therefore become editable or locked
            // together.
            get
            {
                bool ret;

                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    ret = false;
                }
                else
                {
                    ret = barcodeInfo.IsAvailableRatioAny && BarRatio == BarRatioTypes.AnyRatio;
                }

                return ret;
            }
        }

        /// <summary>ナロー／ワイド</summary>
        [Browsable(false)]
        public int WideSpaceMin
        {
            get
            {
                return 1;
            }
        }

        /// <summary>ナロー／ワイド</summary>
        [Browsable(false)]
        public int WideSpaceMax
        {
            // With no barcode info the maximum collapses to WideSpaceMin (1). Otherwise the
            // printer's WideSpaceMax is used.
            get
            {
                int wideSpaceMax;
                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    wideSpaceMax = WideSpaceMin;
                }
                else
                {
                    wideSpaceMax = barcodeInfo.WideSpaceMax;
                }

                return wideSpaceMax;
            }
        }

        [LocalizedCategory("DisplayNameBarcodeCategoryBarRatio")]
        [LocalizedDisplayName("DisplayNameBarcodeNarrowBar")]
        public int NarrowBar
        {
            // Same pattern as the other width setters. CheckInputNarrowBar validates the value
            // first, then a trial write checks the default barcode string, the old value is
            // restored, and the change is recorded through SetFieldValue.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                int oldValue = layoutFileBarcode.NarrowBar;
                if (oldValue != value)
                {
                    {
                        LayoutUndoTransaction uTrans = StartTransaction();
                        try
                        {
                            PropertyDescriptor propTarget = TypeDescriptorUtility.GetProperty(this, "NarrowBar", false);
                            PropertyInputCheck.CheckInputNarrowBar(value, this, propTarget);

                            try
                            {
                                // Trial-only write. The finally restores oldValue whether or not
                                // validation throws.
                                layoutFileBarcode.NarrowBar = value;
                                string data = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);
                                EditBarcode.IsValidBarcodeString(data, this, EditMode.Design);
                            }
                            finally
                            {
                                layoutFileBarcode.NarrowBar = oldValue;
                            }

                            // SetFieldValue sees the restored oldValue, so the undo step covers
                            // the real change.
                            SetFieldValue(uTrans, mLayoutFileItem, "NarrowBar", value);

                            SetSize();
                        }
                        finally
                        {
                            CommitTransaction(uTrans);
                        }
                    }
                }
            }
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).NarrowBar;
            }
        }

        [Browsable(false)]
        public bool IsEnabledNarrowBar
        {
            // Editable only when the printer allows an arbitrary ratio and BarRatio is AnyRatio.
            // This is the same condition as the other width fields.
            get
            {
                bool ret;

                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    ret = false;
                }
                else
                {
                    ret = barcodeInfo.IsAvailableRatioAny && BarRatio == BarRatioTypes.AnyRatio;
                }

                return ret;
            }
        }

        [Browsable(false)]
        public int NarrowBarMin
        {
            get
            {
                return 1;
            }
        }

        [Browsable(false)]
        public int NarrowBarMax
        {
            // Printer limit for the narrow bar. Without barcode info it equals NarrowBarMin,
            // giving 1..1.
            get
            {
                int narrowBarMax;
                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    narrowBarMax = NarrowBarMin;
                }
                else
                {
                    narrowBarMax = barcodeInfo.NarrowBarMax;
                }

                return narrowBarMax;
            }
        }

        [LocalizedCategory("DisplayNameBarcodeCategoryBarRatio")]
        [LocalizedDisplayName("DisplayNameBarcodeWideBar")]
        public int WideBar
        {
            // Follows the shared width-setter sequence with CheckInputWideBar as the range check,
            // then trial validation, restore, undoable write, SetSize and commit.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                int oldValue = layoutFileBarcode.WideBar;
                if (oldValue != value)
                {
                    {
                        LayoutUndoTransaction uTrans = StartTransaction();
                        try
                        {
                            PropertyDescriptor propTarget = TypeDescriptorUtility.GetProperty(this, "WideBar", false);
                            PropertyInputCheck.CheckInputWideBar(value, this, propTarget);

                            try
                            {
                                // Temporary write for validation only. It is reverted in the
                                // finally block.
                                layoutFileBarcode.WideBar = value;
                                string data = EditBarcode.GetDefaultValue(this, EditBarcode.BarcodeEditMode.Barcode);
                                EditBarcode.IsValidBarcodeString(data, this, EditMode.Design);
                            }
                            finally
                            {
                                layoutFileBarcode.WideBar = oldValue;
                            }

                            // Recorded against the restored oldValue so that undo returns to the
                            // previous wide bar.
                            SetFieldValue(uTrans, mLayoutFileItem, "WideBar", value);

                            SetSize();
                        }
                        finally
                        {
                            CommitTransaction(uTrans);
                        }
                    }
                }
            }
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).WideBar;
            }
        }

        [Browsable(false)]
        public bool IsEnabledWideBar
        {
            // Same condition as the other three width enable flags.
            get
            {
                bool ret;

                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    ret = false;
                }
                else
                {
                    ret = barcodeInfo.IsAvailableRatioAny && BarRatio == BarRatioTypes.AnyRatio;
                }

                return ret;
            }
        }

        [Browsable(false)]
        public int WideBarMin
        {
            get
            {
                return 1;
            }
        }

        [Browsable(false)]
        public int WideBarMax
        {
            // Printer limit for the wide bar. Without barcode info it equals WideBarMin, giving
            // 1..1.
            get
            {
                int wideBarMax;
                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                if (barcodeInfo == null)
                {
                    wideBarMax = WideBarMin;
                }
                else
                {
                    wideBarMax = barcodeInfo.WideBarMax;
                }

                return wideBarMax;
            }
        }

        /// <summary>チェックデジットの作成／照合</summary>
        [LocalizedDisplayName("DisplayNameBarcodeCheckDigitBehavior")]
        [LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
        public CheckDigitBehaviorTypes CheckDigitBehavior
        {
            // The getter resolves in a fixed order. First, a referenced barcode field's value wins
            // unless TableConversion is set. Next, in Wizard mode the stored value is returned.
            // Then, for the listed UPC, RSS and JAN13 price types, Generation is forced. Otherwise
            // the stored value is returned, or NoAction when the setting is not enabled. The
            // stored value itself is never changed here.
            get
            {
                CheckDigitBehaviorTypes checkDigitBehavior = CheckDigitBehaviorTypes.NoAction;

                LayoutItemField referenceField = ReferenceField;
                // A reference field that is not a LayoutItemBarcode does not take this branch, so
                // this item's own rules apply. The referenced barcode's getter applies its own
                // resolution, so chains of references are followed.
                if ((referenceField is LayoutItemBarcode) && !TableConversion)
                {
                    checkDigitBehavior = ((LayoutItemBarcode)referenceField).CheckDigitBehavior;
                }
                else
                {
                    if (Wizard)
                    {
                        // In Wizard mode the stored value is returned without any type or printer
                        // filtering.
                        checkDigitBehavior = ((LayoutFileItemBarcode)mLayoutFileItem).CheckDigitBehavior;
                    }
                    else
                    {
                        switch (BarcodeType)
                        {
                            case BarcodeTypes.UPCE:
                            case BarcodeTypes.UPCA_2:
                            case BarcodeTypes.UPCA_2_Extension:
                            case BarcodeTypes.UPCA_2_OCR:
                            case BarcodeTypes.UPCA:
                            case BarcodeTypes.UPCA_Extension:
                            case BarcodeTypes.UPCA_OCR:
                            case BarcodeTypes.RSS14:
                            case BarcodeTypes.RSS14_Truncated:
                            case BarcodeTypes.RSS14_Stacked:
                            case BarcodeTypes.RSS14_Stacked_Omnidirectional:
                            case BarcodeTypes.RSS_Limited:
                            case BarcodeTypes.JAN13_Price:
                            case BarcodeTypes.JAN13_Price_Extension:
                            case BarcodeTypes.JAN13_Price_OCR:
                                // These types always report Generation, whatever is stored.
                                // IsEnabledCheckDigitBehavior returns false for the same list, so
                                // the setting is shown but cannot be edited.
                                checkDigitBehavior = CheckDigitBehaviorTypes.Generation;
                                break;
                            default:
                                // Wizard mode and the forced types are already handled above. For
                                // the remaining types, this test turns on whether the data type is
                                // Reference (without TableConversion) and whether the printer's
                                // CheckDigit is not None.
                                if (IsEnabledCheckDigitBehavior)
                                {
                                    switch (BarcodeType)
                                    {
                                        case BarcodeTypes.NW7:
                                        case BarcodeTypes.CODE39:
                                        case BarcodeTypes.Interleaved2of5:
                                            // For NW7, CODE39 and Interleaved2of5, input checking
                                            // is suppressed when input length is required. For
                                            // example, CODE39 with InputRequired and stored
                                            // CheckInput reports NoAction, while stored Generation
                                            // reports Generation.
                                            if ((((LayoutFileItemField)mLayoutFileItem).InputLengthCheck == InputLengthCheckTypes.InputRequired) && (((LayoutFileItemBarcode)mLayoutFileItem).CheckDigitBehavior == CheckDigitBehaviorTypes.CheckInput))
                                            {
                                                checkDigitBehavior = CheckDigitBehaviorTypes.NoAction;
                                            }
                                            else
                                            {
                                                checkDigitBehavior = ((LayoutFileItemBarcode)mLayoutFileItem).CheckDigitBehavior;
                                            }
                                            break;
                                        default:
                                            checkDigitBehavior = ((LayoutFileItemBarcode)mLayoutFileItem).CheckDigitBehavior;
                                            break;
                                    }
                                }
                                else
                                {
                                    // Whenever the setting is not enabled, the reported behaviour
                                    // is NoAction, regardless of the stored value.
                                    checkDigitBehavior = CheckDigitBehaviorTypes.NoAction;
                                }
                                break;
                        }
                    }
                }
                return checkDigitBehavior;
            }
            // The comparison is against the stored value, not the derived getter value. For
            // example, when the getter shows NoAction but the store holds CheckInput, assigning
            // NoAction still writes. Length, the input range and DataSetLength are captured before
            // the write so that the changes it causes can be detected afterwards.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                CheckDigitBehaviorTypes oldCheckDigitBehavior = layoutFileBarcode.CheckDigitBehavior;

                if (oldCheckDigitBehavior != value)
                {
                    bool isExecSearch = false;

                    // Length is read again after the write. A difference between the two readings
                    // is what triggers the input-range reset and the later message.
                    int oldLength = Length;

                    int oldInputStart = layoutFileBarcode.InputStart;
                    int oldInputLength = layoutFileBarcode.InputLength;
                    int dataSetLength = DataSetLength;

                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, mLayoutFileItem, "CheckDigitBehavior", value);

                        int length = Length;
                        // When Length changes, the input range is reset to cover the whole new
                        // length. For example, Length 12 becoming 13 sets InputStart to 1 and
                        // InputLength to 13, inside the same transaction.
                        isExecSearch = !(oldLength == length);
                        if(isExecSearch)
                        {
                            int defaultInputStart = 1;
                            int defaultInputLength = length;

                            SetFieldValue(transaction, mLayoutFileItem, "InputStart", defaultInputStart);
                            SetFieldValue(transaction, mLayoutFileItem, "InputLength", defaultInputLength);
                        }

                        try
                        {
                            // A WarningException only shows a warning box, and the change stays in
                            // the transaction. Any other exception rolls the transaction back and
                            // is rethrown to the caller.
                            UpdateSearchBarcode(false);
                        }
                        catch (System.ComponentModel.WarningException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            RollbackTransaction(transaction);
                            throw;
                        }

                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }

                    // This step runs after the commit, so it only informs the user and never
                    // undoes the change. A length warning against the preset table is shown only
                    // if DataSetLength differs from its value before the change.
                    PresetTableDefinition presetTableDefinition = PresetTableDefinition;
                    if (presetTableDefinition != null)
                    {
                        if (dataSetLength != DataSetLength)
                        {
                            // Fixed, non-empty input text is treated as not depending on the data
                            // set length, so it skips the warning. TableConversion also suppresses
                            // it.
                            bool isFixedChar = (DataType == DataTypes.Input) && (TextUseage == TextUseageTypes.Fixed) && !String.IsNullOrEmpty(Text);
                            if (!isFixedChar && !TableConversion)
                            {
                                ShowWarningForDifferenceOfLength(presetTableDefinition);
                            }
                        }
                    }

                    if (!Wizard)
                    {
                        if(isExecSearch)
                        {
                            if (IsEnabledInputStart || IsEnabledInputLength)
                            {
                                // The message is shown only when the user's earlier range would be
                                // lost. For example, an old InputStart of 1 with InputLength equal
                                // to the old Length is exactly what the reset produces, so no
                                // message appears. An old InputStart of 3 does produce the
                                // message.
                                if ((oldInputStart != 1) || oldInputLength != oldLength)
                                {
                                    System.Windows.Forms.MessageBox.Show(MessageString.BarcodeInputLengthChanged, LibraryConfiguration.Default.ApplicationTitle,
                                        System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Asterisk);
                                }
                            }
                        }
                    }
                }
            }
        }

        /// <summary>チェックデジットの自動作成／照合を選択可能か</summary>
        [Browsable(false)]
        public bool IsEnabledCheckDigitBehavior
        {
            // False for Reference data without TableConversion, in Wizard mode, and for the types
            // whose check digit is always generated. For the other types it is true only when the
            // printer's barcode info exists and its CheckDigit is not None.
            get
            {
                bool isEnabled;
                if ((DataType == DataTypes.Reference) && !TableConversion)
                {
                    isEnabled = false;
                }
                else
                {
                    if (Wizard)
                    {
                        isEnabled = false;
                    }
                    else
                    {
                        switch (BarcodeType)
                        {
                            case BarcodeTypes.UPCE:
                            case BarcodeTypes.UPCA_2:
                            case BarcodeTypes.UPCA_2_Extension:
                            case BarcodeTypes.UPCA_2_OCR:
                            case BarcodeTypes.UPCA:
                            case BarcodeTypes.UPCA_Extension:
                            case BarcodeTypes.UPCA_OCR:
                            case BarcodeTypes.RSS14:
                            case BarcodeTypes.RSS14_Truncated:
                            case BarcodeTypes.RSS14_Stacked:
                            case BarcodeTypes.RSS14_Stacked_Omnidirectional:
                            case BarcodeTypes.RSS_Limited:
                            case BarcodeTypes.JAN13_Price:
                            case BarcodeTypes.JAN13_Price_Extension:
                            case BarcodeTypes.JAN13_Price_OCR:
                                isEnabled = false;
                                break;
                            default:
                                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                                if (barcodeInfo != null)
                                {
                                    isEnabled = barcodeInfo.CheckDigit != CheckDigitTypes.None;
                                }
                                else
                                {
                                    isEnabled = false;
                                }
                                break;
                        }
                    }
                }

                return isEnabled;
            }
        }

        [DefaultValue(true)]
        [LocalizedCategory("DisplayNameBarcodeCategoryOCR")]
        [LocalizedDisplayName("DisplayNameBarcodeOCR")]
        [TypeConverter(typeof(BoolTypeConverter))]
        public bool OCR
        {
            // A stored true is reported as false when the current type cannot print OCR. The
            // stored flag is kept, so the getter returns true again once IsEnabledOCR becomes
            // true.
            get
            {
                bool ocr = ((LayoutFileItemBarcode)mLayoutFileItem).OCR;
                if (ocr)
                {
                    if (!IsEnabledOCR)
                    {
                        ocr = false;
                    }
                }
                return ocr; 
            }
            // As elsewhere, the comparison is against the stored flag, not the filtered getter.
            // When OCR is turned on, the font may be switched and the existing text or binary data
            // is re-checked. All of this happens inside one transaction.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                bool oldValue = layoutFileBarcode.OCR;
                if (oldValue != value)
                {
                    LayoutUndoTransaction uTrans = StartTransaction();
                    try
                    {
                        SetFieldValue(uTrans, mLayoutFileItem, "OCR", value);
                        if (value)
                        {
                            bool isUsingWindowsFont = false;
                            {
                                // Without a ProjectFinder, isUsingWindowsFont stays false, so the
                                // Windows-font-to-printer-font switch below still applies.
                                ProjectItemFinder projectFinder = ProjectFinder;
                                if(projectFinder != null)
                                {
                                    isUsingWindowsFont = projectFinder.UserConfiguration.IsUsingWindowsFont;
                                }
                            }
                            if (!isUsingWindowsFont)
                            {
                                if (FontType == FontTypes.WindowsFont)
                                {
                                    // The font change is recorded in the same transaction as the
                                    // OCR flag, so a single undo reverts both.
                                    SetFieldValue(uTrans, mLayoutFileItem, "FontType", FontTypes.PrinterFont);
                                }
                            }
                        }
                        // SetSize runs after any font change, so it uses the font that OCR will
                        // actually print with.
                        SetSize();

                        // The current value is validated only for Input and BinaryData types. Any
                        // other DataType skips validation entirely.
                        try
                        {
                            if (value)
                            {
                                switch (DataType)
                                {
                                    case DataTypes.Input:
                                        PropertyDescriptor descText = TypeDescriptorUtility.GetProperty(this, "Text", false);
                                        PropertyInputCheck.CheckInputText(Text, this, false, descText);
                                        break;
                                    case DataTypes.BinaryData:
                                        PropertyDescriptor descBinaryData = TypeDescriptorUtility.GetProperty(this, "BinaryData", false);
                                        PropertyInputCheck.CheckInputBinaryData(BinaryData, this, descBinaryData);
                                        break;
                                }
                            }
                        }
                        catch (CharNotInRangePrinterFontException ex)
                        {
                            // Only this exception leaves the setter. The outer finally still
                            // commits, so the OCR flag and font change already written stay in the
                            // transaction. Every other exception from the checks is caught by the
                            // empty catch below and ignored.
                            throw ex;
                        }
                        catch
                        {
                        }
                    }
                    finally
                    {
                        CommitTransaction(uTrans);
                    }
                }
            }
        }

        /// <summary>OCR出力可能か</summary>
        [Browsable(false)]
        public bool IsEnabledOCR
        {
            // Returns false for the listed types and false for any type that Is2DimensionSymbol
            // reports as two-dimensional. Every other type can print OCR.
            get
            {
                bool isEnabled;
                BarcodeTypes barcodeType = BarcodeType;
                switch (barcodeType)
                {
                    case BarcodeTypes.JAN13_OCR:
                    case BarcodeTypes.UCC128:
                    case BarcodeTypes.UCC128_OCR_Top:
                    case BarcodeTypes.UCC128_OCR_Bottom:
                    case BarcodeTypes.JAN8_OCR:
                    case BarcodeTypes.UPCA_2_OCR:
                    case BarcodeTypes.UPCA_OCR:
                    case BarcodeTypes.JAN13_Price_OCR:
                        isEnabled = false;
                        break;
                    case BarcodeTypes.RSS_UPCA:
                    case BarcodeTypes.RSS_UPCE:
                    case BarcodeTypes.RSS_EAN13:
                    case BarcodeTypes.RSS_EAN8:
                    case BarcodeTypes.RSS_128_CCAB:
                    case BarcodeTypes.RSS_128_CCC:
                        isEnabled = false;
                        break;
                    default:
                        isEnabled = !Is2DimensionSymbol(barcodeType);
                        break;
                }

                return isEnabled;
            }
        }

        [DefaultValue(false)]
        [LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
        [TypeConverter(typeof(BoolTypeConverter))]
        [LocalizedDisplayName("DisplayNameBarcodeStartStopChar")]
        public bool StartStopChar
        {
            // A referenced barcode field's value wins unless TableConversion is set. Otherwise the
            // result is false when the printer supports neither a start nor a stop character. When
            // the printer supports one of them, any check digit behaviour other than NoAction
            // forces true. For example, with Generation the result is true even if the stored flag
            // is false.
            get
            {
                bool ret;
                LayoutItemField referenceField = ReferenceField;
                if ((referenceField is LayoutItemBarcode) && !TableConversion)
                {
                    ret = ((LayoutItemBarcode)referenceField).StartStopChar;
                }
                else
                {
                    bool isAvailableStartStopChar;
                    PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                    if (barcodeInfo == null)
                    {
                        isAvailableStartStopChar = false;
                    }
                    else
                    {
                        isAvailableStartStopChar = barcodeInfo.IsAvailableStartChar || barcodeInfo.IsAvailableStopChar;
                    }
                    if (isAvailableStartStopChar)
                    {
                        if (CheckDigitBehavior == CheckDigitBehaviorTypes.NoAction)
                        {
                            ret = ((LayoutFileItemBarcode)mLayoutFileItem).StartStopChar;
                        }
                        else
                        {
                            ret = true;
                        }
                    }
                    else
                    {
                        ret = false;
                    }
                }

                return ret;
            }
            // The comparison is against the stored flag. After the write, UpdateSearchBarcode
            // runs. A WarningException is shown and the change is kept, while any other exception
            // rolls the transaction back and is rethrown.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                bool oldValue = layoutFileBarcode.StartStopChar;

                if (oldValue != value)
                {
                    LayoutUndoTransaction uTrans = StartTransaction();
                    try
                    {
                        SetFieldValue(uTrans, mLayoutFileItem, "StartStopChar", value);

                        try
                        {
                            UpdateSearchBarcode(false);
                        }
                        catch (System.ComponentModel.WarningException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            RollbackTransaction(uTrans);
                            throw;
                        }

                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(uTrans);
                    }
                }
            }
        }

        /// <summary>スタート文字／ストップ文字で囲まない／囲む</summary>
        [Browsable(false)]
        public bool IsEnabledStartStopChar
        {
            // Editable only for non-Reference data (or with TableConversion), with a check digit
            // behaviour of NoAction and printer support for a start or stop character. This
            // matches the getter, where any other behaviour forces the flag to true.
            get
            {
                bool isEnabled;
                if ((DataType == DataTypes.Reference) && !TableConversion)
                {
                    isEnabled = false;
                }
                else
                {
                    switch (CheckDigitBehavior)
                    {
                        case CheckDigitBehaviorTypes.NoAction:
                            {
                                PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                                if (barcodeInfo == null)
                                {
                                    isEnabled = false;
                                }
                                else
                                {
                                    isEnabled = barcodeInfo.IsAvailableStartChar || barcodeInfo.IsAvailableStopChar;
                                }
                            }
                            break;
                        default:
                            isEnabled = false;
                            break;
                    }
                }

                return isEnabled;
            }
        }
        /// <summary>スタート文字</summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
        [LocalizedDisplayName("DisplayNameBarcodeStartChar")]
        [TypeConverter(typeof(StartCharTypeConverter))]
        public string StartChar
        {
            // The referenced barcode field is used first, unless TableConversion is set. When
            // IsEnabledStartChar is false, the getter returns an empty string while keeping the
            // stored character.
            get
            {
                string ret;
                LayoutItemField referenceField = ReferenceField;
                if ((referenceField is LayoutItemBarcode) && !TableConversion)
                {
                    ret = ((LayoutItemBarcode)referenceField).StartChar;
                }
                else
                {
                    if (IsEnabledStartChar)
                    {
                        ret = ((LayoutFileItemBarcode)mLayoutFileItem).StartChar;
                    }
                    else
                    {
                        ret = String.Empty;
                    }
                }
                return ret;
            }
            // The value is compared with the string != operator, which compares contents, so null
            // and empty count as different. CheckInputStartChar runs inside the transaction before
            // the write, and a rejected value still reaches the commit with nothing written.
            set
            {
                LayoutFileItemBarcode layoutFileBarcode = (LayoutFileItemBarcode)mLayoutFileItem;
                string oldValue = layoutFileBarcode.StartChar;

                if (oldValue != value)
                {
                    LayoutUndoTransaction uTrans = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "StartChar", false);
						PropertyInputCheck.CheckInputStartChar(value, this, desc);

                        SetFieldValue(uTrans, mLayoutFileItem, "StartChar", value);

                        try
                        {
                            // A WarningException keeps the new start character and shows a
                            // warning. Any other exception rolls the transaction back and is
                            // rethrown.
                            UpdateSearchBarcode(false);
                        }
                        catch (System.ComponentModel.WarningException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle,
                                System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            RollbackTransaction(uTrans);
                            throw;
                        }

                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(uTrans);
                    }
                }
            }
        }

        /// <summary>スタート文字／ストップ文字指定</summary>
        [Browsable(false)]
        public bool IsEnabledStartChar
        {
            // Requires non-Reference data (or TableConversion), the derived StartStopChar, and
            // printer support for a start character. Because StartStopChar is forced true whenever
            // a check digit behaviour other than NoAction applies, the start character can become
            // editable without the user setting the flag.
            get
            {
                bool isEnabled;
                if ((DataType == DataTypes.Reference) && !TableConversion)
                {
                    isEnabled = false;
                }
                else
                {
                    if (StartStopChar)
                    {
                        PrinterBarcodeInfo barcodeInfo = BarcodeInfo;
                        if (barcodeInfo == null)
                        {
                            isEnabled = false;
                        }
                        else
                        {
                            isEnabled = barcodeInfo.IsAvailableStartChar;
                        }
                    }
                    else
                    {
                        isEnabled = false;
                    }
                }

                return isEnabled;
            }
        }

        #endregion

        #region 関数部

        #endregion

        #region イベントハンドラ

        #endregion

    }
    #endregion
}
