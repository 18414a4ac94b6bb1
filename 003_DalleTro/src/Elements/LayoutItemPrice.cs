/*
 * Models a price field of a print layout, keeping its persisted settings in the
 * LayoutFileItemPrice held in mLayoutFileItem and exposing them as property-grid properties. Most
 * format getters resolve ReferenceField first: for another price or a calculated result they read
 * symbol, comma, decimals, rounding and limits from that price or from the result's Parent, unless
 * the input device lets a referencing field keep its own format. Setters compare, call
 * StartTransaction, validate, call SetFieldValue and SetSize, and commit in a finally block, so
 * each edit is one undo step. A Calculation other than NoCalculation exposes up to four lazily
 * built LayoutItemPriceCalcResult sub-items through SpecialFields.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Globalization;
using System.Reflection;
using System.Text;
using System.Windows.Forms;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Finder;
using DalleTro.Language;
using DalleTro.PrinterInfos;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;

namespace DalleTro.Elements
{
    /// <summary>
    /// Serializable, with the four cached result fields marked NonSerialized, so a deserialized
    /// item starts with none and builds them on first access to SubItemPriceCalcResult1 to 4. Many
    /// members inherited from LayoutItemField are overridden below with fixed getters and empty
    /// setters, which keeps joins, binary data, table conversion and text usage out of reach for a
    /// price field.
    /// </summary>
    [TypeConverterAttribute(typeof(LayoutItemPriceConverter))]
    [Serializable]
    public class LayoutItemPrice : LayoutItemField
    {
        /// <summary>
        /// Cache for the first calculated result, created with this item as parent by
        /// SubItemPriceCalcResult1. It is kept even after Calculation returns to NoCalculation, so
        /// turning a calculation back on reuses the same object and name instead of building a new
        /// one.
        /// </summary>
        [NonSerialized]
        LayoutItemPriceCalcResult mSubItemPriceCalcResult1;
        /// <summary>
        /// Cache for the second result. When the parent's Calculation is TaxIncludedDecimal, this
        /// result and the fourth are the ones SymbolPosition,
        /// IsEnabledTextEditingForLorveVelCompatibility and
        /// IsEnableSettingsPriceFormatAndFillingForDataTypeReference treat specially for the fields
        /// that reference them.
        /// </summary>
        [NonSerialized]
        LayoutItemPriceCalcResult mSubItemPriceCalcResult2;
        /// <summary>
        /// Cache for the third result; SpecialFields lists it, and the fourth, only when both
        /// Settings.IsMultipleTaxRate and ProjectFinder.IsMultiTaxRate are true.
        /// </summary>
        [NonSerialized]
        LayoutItemPriceCalcResult mSubItemPriceCalcResult3;
        /// <summary>
        /// Cache for the fourth result, built, reused and reset the same way as the other three.
        /// </summary>
        [NonSerialized]
        LayoutItemPriceCalcResult mSubItemPriceCalcResult4;

        /// <summary>
        /// Builds a new price field: the printer font comes from the current printer's default
        /// font, initially selected font and basic info, and when the Text data type is not enabled
        /// the field starts as Input. That DataType is written straight to the file item rather
        /// than through SetFieldValue, so no undo entry is recorded for it.
        /// </summary>
        public LayoutItemPrice(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
            // PrinterInfo is dereferenced without a null check, so this constructor needs a
            // printer already resolved for the layout finder.
            PrinterInfo printerInfo = this.PrinterInfo;
            this.InitPrinterFont(
                printerInfo.DefaultFontInfo,
                printerInfo.InitialSelectFontInfo,
                printerInfo.BasicInfo);

            if (!this.IsEnabledDataTypeText)
            {
                LayoutFileItemPrice layoutFileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                layoutFileItem.DataType = DataTypes.Input;
            }
        }

        /// <summary>
        /// Wraps an existing file item, such as one read from a saved layout, leaving every stored
        /// value, the font included, as it is.
        /// </summary>
        public LayoutItemPrice(LayoutFileItemPrice fileItemPrice, LayoutItemFinder layoutFinder)
            : base(fileItemPrice, layoutFinder)
        {
        }
        #region ICloneable メンバ

        /// <summary>
        /// 自身のクローンを作成します。
        /// </summary>
        /// <returns>自身のクローン</returns>
        public override object Clone()
        {
            LayoutItemPrice result;

            // Nulling the four caches makes the clone build its own results on first access, with
            // the clone as their Parent, instead of using any result objects that base.Clone
            // carried over, whose Parent is this item.
            result = (LayoutItemPrice)base.Clone();
            result.mSubItemPriceCalcResult1 = null;
            result.mSubItemPriceCalcResult2 = null;
            result.mSubItemPriceCalcResult3 = null;
            result.mSubItemPriceCalcResult4 = null;

            return result;
        }

        #endregion

        #region シリアライズ用プロパティ

        /// <summary>
        /// 特殊フィールドの配列を取得します。
        /// </summary>
        /// <returns>特殊フィールドの配列</returns>
        public override IList<LayoutItemSpecialField> SpecialFields
        {
            get
            {
                // Starts from the base list and appends this item's calculated results. Reading
                // SubItemPriceCalcResult1 to 4 here creates them on first call as a side effect;
                // with NoCalculation all four getters return null, so only the base entries
                // remain.
                List<LayoutItemSpecialField> fieldList = new List<LayoutItemSpecialField>(base.SpecialFields);

                LayoutItemPriceCalcResult result1 = this.SubItemPriceCalcResult1;
                if (result1 != null)
                {
                    fieldList.Add(result1);
                }

                LayoutItemPriceCalcResult result2 = this.SubItemPriceCalcResult2;
                if (result2 != null)
                {
                    fieldList.Add(result2);
                }

                // The third and fourth results are added only when both multi-tax checks pass;
                // with a single tax rate their getters are not even called here, so they stay
                // uncreated unless read elsewhere.
                if (Settings.IsMultipleTaxRate)
                {
                    LayoutItemPriceCalcResult result3 = this.SubItemPriceCalcResult3;
                    if (result3 != null && ProjectFinder.IsMultiTaxRate)
                    {
                        fieldList.Add(result3);
                    }

                    LayoutItemPriceCalcResult result4 = this.SubItemPriceCalcResult4;
                    if (result4 != null && ProjectFinder.IsMultiTaxRate)
                    {
                        fieldList.Add(result4);
                    }
                }

                // A new list is built on every read and handed out read-only, so callers cannot
                // add or remove entries and each later read reflects the current Calculation.
                return fieldList.AsReadOnly();
            }
        }


        #endregion

        /// <summary>
        /// 項目の既定名を取得します。
        /// </summary>
        /// <value>項目の既定名</value>
        public override string DefaultName
        {
            // The default name comes from the localized DisplayString table rather than the file
            // item.
            get { return DisplayString.DefaultPriceName; }
        }

        [Browsable(false)]
        public override int Length
        {
            // Byte length the value occupies. Fixed-length data uses the stored Length;
            // variable-length text is measured, ExChar is fixed, and joined and referenced data
            // take their width from the fields they copy.
            get
            {
                int result;

                LayoutFileItemField fileItem = (LayoutFileItemField)this.mLayoutFileItem;
                // With table conversion the stored length is used as is, whatever the DataType.
                if (this.TableConversion)
                {
                    result = fileItem.Length;
                }
                else
                {
                    switch (DataType)
                    {
                        case DataTypes.Text:
                            if (this.VariableLength)
                            {
                                // Variable-length text is measured in the item's Encoding: "1234"
                                // counts 4 bytes in a single-byte encoding, and any character the
                                // encoding stores in two bytes counts 2.
                                result = Encoding.GetByteCount(Text);
                            }
                            else
                            {
                                result = fileItem.Length;
                            }
                            break;

                        case DataTypes.BinaryData:
                            if (this.VariableLength)
                            {
                                result = this.BinaryData.Length;
                            }
                            else
                            {
                                result = fileItem.Length;
                            }
                            break;

                        case DataTypes.ExChar:
                            // ExChar takes 2 bytes regardless of the stored length.
                            result = 2;
                            break;

                        case DataTypes.Joined:
                            // A joined field's length is the total JoinFieldCopyLengthTotal of the
                            // parts it copies.
                            result = this.JoinFieldCopyLengthTotal;
                            break;

                        case DataTypes.Reference:
                            LayoutItemField referenceField = this.ReferenceField;
                            // With DataType Reference but no resolvable referenced field, for
                            // example when GetReferenceField drops a text reference on a device
                            // without support, the stored length is used.
                            if (referenceField == null)
                            {
                                result = fileItem.Length;
                            }
                            else
                            {
                                if (referenceField is LayoutItemSplitResult)
                                {
                                    // Split results are handled asymmetrically: the decimal part
                                    // reports its own Length, while the integer part reports the
                                    // ReferenceFieldLength of its Parent.
                                    if (((LayoutItemSplitResult)referenceField).Type == LayoutItemSplitResult.SplitResultTypes.DecimalPart)
                                    {
                                        result = referenceField.Length;
                                    }
                                    else
                                    {
                                        result = ((LayoutItemSplitResult)referenceField).Parent.ReferenceFieldLength;
                                    }
                                }
                                else
                                {
                                    // Any other referenced field, another price included, reports
                                    // its own ReferenceFieldLength; for a LayoutItemPrice that is
                                    // the byte width of its formatted all-nines placeholder.
                                    result = referenceField.ReferenceFieldLength;
                                }
                            }
                            break;

                        default:
                            result = fileItem.Length;
                            break;
                    }
                }

                return result;
            }
            set
            {
                LayoutFileItemField fileItem = (LayoutFileItemField)this.mLayoutFileItem;
                // The comparison uses the stored length, not the computed getter value, so for
                // variable-length or referenced data a value equal to the stored one does nothing
                // even if the getter shows another number.
                int fileLength = fileItem.Length;
                if (fileLength != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // If CheckInputLength throws, nothing has been written yet; the finally
                        // block still commits the transaction and the exception reaches the
                        // caller.
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(Length), false);

                        // バリデーションチェック
                        PropertyInputCheck.CheckInputLength(value, this, property);

                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(Length), value);

                        // A WarningException from the barcode update is shown to the user and the
                        // edit goes on to SetSize; any other exception rolls the transaction back
                        // and is rethrown, after which the finally block still runs
                        // CommitTransaction.
                        try
                        {
                            this.UpdateSearchBarcode(false);
                        }
                        catch (WarningException ex)
                        {
                            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // 処理継続
                        }
                        catch (Exception)
                        {
                            this.RollbackTransaction(transaction);
                            throw;
                        }

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }

                    // The preset-table length warning comes only after the commit, so the new
                    // length is already stored when the user sees it. It is skipped when
                    // lastDataSet holds, meaning Input data with Fixed text usage and a non-empty
                    // Text, or when table conversion is on.
                    PresetTableDefinition definition = this.PresetTableDefinition;
                    if (definition != null)
                    {
                        bool lastDataSet = this.DataType == DataTypes.Input && this.TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(this.Text);
                        // 外部データ変換の場合は警告メッセージ表示しない。
                        if (!lastDataSet && !this.TableConversion)
                        {
                            ShowWarningForDifferenceOfLength(definition);
                        }
                    }
                }
            }
        }

        public override int LengthMin
        {
            get
            {
                // Shortest length that still holds the range ends. When the range crosses zero one
                // digit suffices; otherwise the shorter invariant text of MinValue and MaxValue
                // decides, so a minimum of 100 and maximum of 5000 give "100" and "5000", hence 3.
                int lengthMinForMove;

                decimal minValue = this.MinValue;
                decimal maxValue = this.MaxValue;
                if (minValue < 0 && 0 < maxValue)
                {
                    lengthMinForMove = 1;
                }
                else
                {
                    // Invariant formatting counts the minus sign and keeps the decimal's scale, so
                    // -50 gives 3 characters and a value stored as 100.50 gives 6; the final
                    // Math.Max keeps the result at or above base.LengthMin.
                    string minText = minValue.ToString(CultureInfo.InvariantCulture);
                    string maxText = maxValue.ToString(CultureInfo.InvariantCulture);
                    lengthMinForMove = Math.Min(minText.Length, maxText.Length);
                }

                return Math.Max(base.LengthMin, lengthMinForMove);
            }
        }

        public override int LengthMax
        {
            get
            {
                int result;

                // When an input device is known, its price FieldLengthMax replaces the base
                // maximum; without one the base value applies.
                InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                if (inputDeviceInfo == null)
                {
                    result = base.LengthMax;
                }
                else
                {
                    result = inputDeviceInfo.PriceItemInfo.FieldLengthMax;
                }

                return result;
            }
        }

        public override int FieldLength
        {
            get
            {
                int result;

                // Byte width of the formatted value, in three cases. No reference, or a calculated
                // result whose format this field sets itself, uses this field's own limits. Text,
                // barcode and integer-split references reformat the base width. A price reference
                // reformats its own limits only when the device allows it; anything else keeps
                // base.FieldLength.
                LayoutItemField referenceField = this.ReferenceField;
                // 前のItemを参照していない場合は、金額フィールドのＩＬＬの計算
                // 前のItemが計算結果なら、金額フィールドのＩＬＬの計算
                if (referenceField == null || (referenceField is LayoutItemPriceCalcResult && this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference))
                {
                    // A Length of 0 means no digits, so nothing is formatted and the width is 0.
                    if (this.Length == 0)
                    {
                        return 0;
                    }

                    // CultureInfo.InvariantCulture is read-only, so a new invariant instance is
                    // created in order to set NumberDecimalSeparator; DecimalSeparator is the
                    // invariant currency separator ".", so limits print with "." whatever the
                    // user's culture.
                    CultureInfo invariantCulture = new CultureInfo(string.Empty, true);
                    invariantCulture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;

                    // InputLimitMin and InputLimitMax combine Length with the stored limits:
                    // Length 5 with the stored range 0 to 9999999999 gives 0 and 99999. Both ends
                    // are formatted with this field's comma, symbol and decimal settings.
                    string textMin = this.InputLimitMin.ToString(invariantCulture);
                    string textMax = this.InputLimitMax.ToString(invariantCulture);
                    bool isPrinterFont = this.FontType == FontTypes.PrinterFont;
                    string textMinFormat = EditPrice.EditPriceFormat(textMin, this.CommaFormat, this.SymbolPosition, this.DecimalPoint, true, this, isPrinterFont);
                    string textMaxFormat = EditPrice.EditPriceFormat(textMax, this.CommaFormat, this.SymbolPosition, this.DecimalPoint, true, this, isPrinterFont);

                    Encoding encoding = this.Encoding;

                    int byteCountMin = encoding.GetByteCount(textMinFormat);
                    int byteCountMax = encoding.GetByteCount(textMaxFormat);

                    // The wider of the two formatted ends wins, so when a negative minimum formats
                    // longer than the maximum, the minimum sets the width.
                    result = Math.Max(byteCountMin, byteCountMax);

                    // When the referenced field is a calculated result, the width must also hold
                    // as many nines as that result's ReferenceFieldLength, formatted the same way;
                    // a result width of 6 formats "999999", and the larger byte count is kept.
                    if (referenceField is LayoutItemPriceCalcResult)
                    {
                        string textClcResult = new string('9', referenceField.ReferenceFieldLength);
                        string textClcResultFormat = EditPrice.EditPriceFormat(textClcResult, this.CommaFormat, this.SymbolPosition, this.DecimalPoint, true, this, isPrinterFont);

                        int byteCountClcResult = encoding.GetByteCount(textClcResultFormat);

                        result = Math.Max(result, byteCountClcResult);
                    }
                    return result;
                }

                bool existReferenceItem = false;
                bool isAvailableSettingsPriceFormatForReference = false;
                // Device capability flags; with no input device both stay false, so text, barcode
                // and price references keep base.FieldLength.
                if (this.InputDeviceInfo != null)
                {
                    existReferenceItem = this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode;
                    isAvailableSettingsPriceFormatForReference = this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                }

                bool isSplitResult = false;
                // Only an integer-part split result joins the text and barcode case; a
                // decimal-part split result keeps base.FieldLength.
                if (referenceField is LayoutItemSplitResult)
                {
                    LayoutItemSplitResult splitResult = (LayoutItemSplitResult)this.ReferenceField;
                    isSplitResult = splitResult.Type == LayoutItemSplitResult.SplitResultTypes.IntegerPart;
                }

                // それ以外なら、基底クラスのILLの計算を行う。
                result = base.FieldLength;

                // For text, barcode and integer-part references the base width becomes that many
                // nines, which are then formatted, so the commas, symbol and decimals the price
                // adds are counted; a base width of 7 formats "9999999".
                if (referenceField is LayoutItemText || referenceField is LayoutItemBarcode || isSplitResult)
                {
                    // 機種が既参照テキスト対応であるなら、同ILLの置換え文字をすべて数字にしたILL計算を行う。
                    if (existReferenceItem)
                    {
                        CultureInfo invariantCulture = new CultureInfo(string.Empty, true);
                        invariantCulture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;

                        string tmpIll = new string('9', result);
                        // A base width of 0 is returned without formatting.
                        if (result <= 0)
                        {
                            return result;
                        }

                        try
                        {
                            bool isPrinterFont = this.FontType == FontTypes.PrinterFont;
                            string tmpIllFormat = EditPrice.EditPriceFormat(tmpIll, this.CommaFormat, this.SymbolPosition, this.DecimalPoint, true, this, isPrinterFont);

                            Encoding encoding = this.Encoding;

                            int byteCount = encoding.GetByteCount(tmpIllFormat);
                            result = byteCount;
                        }
                        catch (OverflowException)
                        {
                            // 互換性のため無視する
                        }
                        return result;
                    }
                    return result;
                }


                // A referenced price is sized from this field's own limits only when the device
                // allows format settings for references. This is the same computation as the
                // no-reference case, but without the calculated-result widening, and a base width
                // of 0 stays 0.
                if (referenceField is LayoutItemPrice)
                {
                    // 機種が入力内容参照対応であるなら、編集ILLの計算を行う。
                    if (isAvailableSettingsPriceFormatForReference)
                    {
                        // データタイプがテキストであり、且つＩＬＬを指定しなかった場合

                        if (result == 0)
                        {
                            return result;
                        }

                        CultureInfo invariantCulture = new CultureInfo(string.Empty, true);
                        invariantCulture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;

                        string textMin = this.InputLimitMin.ToString(invariantCulture);
                        string textMax = this.InputLimitMax.ToString(invariantCulture);
                        bool isPrinterFont = this.FontType == FontTypes.PrinterFont;
                        string textMinFormat = EditPrice.EditPriceFormat(textMin, this.CommaFormat, this.SymbolPosition, this.DecimalPoint, true, this, isPrinterFont);
                        string textMaxFormat = EditPrice.EditPriceFormat(textMax, this.CommaFormat, this.SymbolPosition, this.DecimalPoint, true, this, isPrinterFont);

                        Encoding encoding = this.Encoding;

                        int byteCountMin = encoding.GetByteCount(textMinFormat);
                        int byteCountMax = encoding.GetByteCount(textMaxFormat);

                        result = Math.Max(byteCountMin, byteCountMax);
                        return result;
                    }
                    return result;
                }

                // Any other referenced type keeps base.FieldLength.
                return result;
            }
        }
        public override int ReferenceFieldLength
        {
            get
            {
                // Width this price offers to fields that reference it: Length nines formatted with
                // this item's DecimalPoint, but without comma or symbol, then counted in bytes.
                // Length 4 starts from "9999"; Length 0 gives an empty string and 0.
                string zeroPlaceholder = new string('9', this.Length);
                if (!string.IsNullOrEmpty(zeroPlaceholder))
                {
                    try
                    {
                        // If formatting throws, the raw nines are counted instead, so Length 4
                        // still reports 4 bytes in a single-byte encoding.
                        zeroPlaceholder = EditPrice.EditPriceFormat(zeroPlaceholder, false, CurrencySymbolPositionTypes.NoSymbol, this.DecimalPoint, true, this, false);
                    }
                    catch (Exception)
                    {
                        // 互換性のため無視する
                        // 初期化時、FontPrinter が設定する前にこの関数が呼ばれるた、気にしない。
                    }
                }
                return Encoding.GetByteCount(zeroPlaceholder);
            }
        }

        /// <summary>
        /// 縦倍角文字に対応しているかどうかを取得します。
        /// </summary>
        /// <value>縦倍角文字に対応しているかどうか</value>
        [Browsable(false)]
        public override bool FontVertical
        {
            get
            {
                // Fixed to false for price fields; the setter still passes the value to the base,
                // but this getter does not reflect it.
                return false;
            }
            set
            {
                base.FontVertical = value;
            }
        }

        /// <summary>
        /// 横揃えが有効かどうかを取得します。
        /// </summary>
        /// <value>横揃えが有効かどうか</value>
        [Browsable(false)]
        public override bool IsEnabledHorizontalAlignment
        {
            get
            {
                // Windows fonts can always be aligned and unknown font types never. Printer fonts
                // need area definition and a non-outline font; then ExChar cannot be aligned,
                // other types can, and joined or referenced data can when
                // GetIsEnabledJoinAllNotFill is true or when table conversion or own price format
                // applies.
                bool result;
                switch (this.FontType)
                {
                    case FontTypes.PrinterFont:
                        if (this.PrinterInfo != null && this.PrinterInfo.ModificationInfo.IsAvailableAreaDefinition && !this.IsOutlineFont)
                        {
                            switch (DataType)
                            {
                                case DataTypes.Joined:
                                case DataTypes.Reference:
                                    if (this.GetIsEnabledJoinAllNotFill())
                                    {
                                        result = true;
                                    }
                                    else
                                    {
                                        result = this.TableConversion || this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference ? true : false;
                                    }
                                    break;
                                case DataTypes.ExChar:
                                    result = false;
                                    break;
                                default:
                                    result = true;
                                    break;
                            }
                        }
                        else
                        {
                            result = false;
                        }
                        break;
                    case FontTypes.WindowsFont:
                        result = true;
                        break;
                    default:
                        result = false;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// 縦倍角文字を使用するかどうかを有効にするかどうかを取得します。
        /// </summary>
        /// <value>縦倍角文字を使用するかどうかを有効にするかどうか</value>
        public override bool IsEnabledFontVertical
        {
            get
            {
                return false;
            }
        }

        [DefaultValue(FillingTypes.AlignRightWithSpace)]
        public override FillingTypes Filling
        {
            get
            {
                // 通常の処理
                if ((DataType != DataTypes.Reference) || (!IsEnableSettingsPriceFormatAndFillingForDataTypeReference))
                {
                    return base.Filling;
                }

                // 参照の場合の読込
                FillingTypes result;
                bool isEnabledFileFilling = false;
                LayoutFileItemField fileItem = (LayoutFileItemField)this.mLayoutFileItem;

                // For a reference with its own format, the stored filling is kept only if filling
                // is enabled and that particular kind is enabled now; a stored AlignRightWithZero
                // with comma format on fails IsEnabledFillingAlignRightWithZero.
                if (this.IsEnabledFilling)
                {
                    switch (fileItem.Filling)
                    {
                        case FillingTypes.NotFill:
                            // 参照スペース詰めしない
                            isEnabledFileFilling = this.IsEnabledFillingNotFill;
                            break;
                        case FillingTypes.AlignLeftWithSpace:
                            // 参照スペース詰め左寄せ
                            isEnabledFileFilling = this.IsEnabledFillingAlignLeftWithSpace;
                            break;
                        case FillingTypes.AlignRightWithSpace:
                            // 参照スペース詰め右寄せ
                            isEnabledFileFilling = this.IsEnabledFillingAlignRightWithSpace;
                            break;
                        case FillingTypes.AlignRightWithZero:
                            // 参照ゼロ詰め
                            isEnabledFileFilling = this.IsEnabledFillingAlignRightWithZero;
                            break;
                        default:
                            isEnabledFileFilling = false;
                            break;
                    }
                }

                // Otherwise the first enabled kind is picked in the order NotFill,
                // AlignLeftWithSpace, AlignRightWithSpace, AlignRightWithZero, with NotFill when
                // none is enabled; this fallback only changes what is read, not the stored value.
                if (isEnabledFileFilling)
                {
                    result = fileItem.Filling;
                }
                else if (this.IsEnabledFillingNotFill)
                {
                    result = FillingTypes.NotFill;
                }
                else if (this.IsEnabledFillingAlignLeftWithSpace)
                {
                    result = FillingTypes.AlignLeftWithSpace;
                }
                else if (this.IsEnabledFillingAlignRightWithSpace)
                {
                    result = FillingTypes.AlignRightWithSpace;
                }
                else if (this.IsEnabledFillingAlignRightWithZero)
                {
                    result = FillingTypes.AlignRightWithZero;
                }
                else
                {
                    result = FillingTypes.NotFill;
                }

                return result;
            }
            // Writes go to the base regardless of the reference rules, so the getter may still
            // report another kind when the written one is not enabled.
            set
            {
                // 通常の処理
                base.Filling = value;
            }
        }

        [Browsable(false)]
        public override bool IsEnabledFilling
        {
            get
            {
                bool result;

                // Fixed length: ExChar cannot fill, joined and referenced data fill only with
                // table conversion or own price format, and any other type can.
                if (!this.VariableLength)
                {
                    switch (DataType)
                    {
                        case DataTypes.Joined:
                        case DataTypes.Reference:
                            result = this.TableConversion || this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference ? true : false;
                            break;
                        case DataTypes.ExChar:
                            result = false;
                            break;
                        default:
                            result = true;
                            break;
                    }
                }
                else
                {
                    // Variable-length text can fill only when the input device supports character
                    // wrap and the printer cannot define areas for this font, or there is no
                    // printer. Variable-length data of any other type follows the own-format flag.
                    if (DataType == DataTypes.Text)
                    {
                        if (!(this.PrinterInfo != null && this.PrinterInfo.ModificationInfo.IsAvailableAreaDefinition && !this.IsOutlineFont) == true
                            && (this.InputDeviceInfo != null && this.InputDeviceInfo.ExtendedCommandInfo.IsAvailableCharacterWrap) == true)
                        {
                            result = true;
                        }
                        else
                        {
                            result = false;
                        }
                    }
                    else
                    {
                        result = this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// ゼロ詰めの有効状態を取得します。
        /// </summary>
        /// <value>ゼロ詰めの有効状態</value>
        public override bool IsEnabledFillingAlignRightWithZero
        {
            get
            {
                // Zero filling is offered only for a plain number, with no currency symbol and no
                // digit grouping. Both are read through the resolved getters, so a referenced
                // price's format can disable it.
                bool result = true;

                result = result && this.SymbolPosition == CurrencySymbolPositionTypes.NoSymbol;
                result = result && !this.CommaFormat;

                return result;
            }
        }

        /// <summary>
        /// 表示に使用する横揃えを取得、または設定します。
        /// </summary>
        /// <value>横揃え</value>
        public override HorizontalAlignmentTypes HorizontalAlignmentForGui
        {
            get
            {
                HorizontalAlignmentTypes result;

                // When alignment is settable, the HorizontalAlignment property is shown; otherwise
                // the displayed alignment is derived from how the value is padded.
                if (this.IsEnabledHorizontalAlignment)
                {
                    result = this.HorizontalAlignment;
                }
                else
                {
                    LayoutItemField referenceField = this.ReferenceField;
                    // An unreferenced field, or a referencing one on a device that allows its own
                    // price format, derives the alignment from Filling; any other reference shows
                    // the referenced field's HorizontalAlignmentForGui.
                    if (referenceField == null || (this.InputDeviceInfo != null && this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference))
                    {
                        switch (this.Filling)
                        {
                            case FillingTypes.NotFill:
                            case FillingTypes.AlignLeftWithSpace:
                                result = HorizontalAlignmentTypes.Left;
                                break;
                            case FillingTypes.AlignRightWithSpace:
                                result = HorizontalAlignmentTypes.Right;
                                break;
                            case FillingTypes.AlignRightWithZero:
                                // 【例外】ゼロ詰めの場合は横揃え設定をそのまま取得
                                result = ((LayoutFileItemField)this.mLayoutFileItem).HorizontalAlignment;
                                if (result == HorizontalAlignmentTypes.Right && !this.IsEnabledFillingAlignLeftWithSpace)
                                {
                                    result = HorizontalAlignmentTypes.Left;
                                }
                                break;
                            default:
                                result = HorizontalAlignmentTypes.Left;
                                break;
                        }
                    }
                    else
                    {
                        result = referenceField.HorizontalAlignmentForGui;
                    }
                }

                return result;
            }
            // Writes go to the base unchanged; the getter may still show a derived value.
            set
            {
                base.HorizontalAlignmentForGui = value;
            }
        }

        public override void CheckEnabledDataTypeText()
        {
            // Text data needs only the base check.
            base.CheckEnabledDataTypeText();
        }

        public override void CheckEnabledDataTypeBinaryData()
        {
            // Binary data, ExChar and joined data are refused for a price field; this check and
            // the ones for ExChar and Joined throw InvalidOperationException unconditionally.
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        public override void CheckEnabledDataTypeExChar()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        public override void CheckEnabledDataTypeInput()
        {
            // Input data is refused when the input device marks it unavailable for price fields;
            // without a device only the base check applies.
            if (this.InputDeviceInfo != null)
            {
                if (this.InputDeviceInfo.PriceItemInfo.IsAvailableDataTypeInput != true)
                {
                    throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
                }
            }
            base.CheckEnabledDataTypeInput();
        }

        public override void CheckEnabledDataTypeJoined()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        public override void CheckEnabledDataTypeReference()
        {
            // The same rule applies to Reference data, through the device's
            // IsAvailableDataTypeReference flag.
            if (this.InputDeviceInfo != null)
            {
                if (this.InputDeviceInfo.PriceItemInfo.IsAvailableDataTypeReference != true)
                {
                    throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
                }
            }
            base.CheckEnabledDataTypeReference();
        }

        /// <summary>
        /// ダンプ出力時に内容が変更されているかどうかを取得します。
        /// </summary>
        /// <value>ダンプ出力時に内容が変更されているかどうか</value>
        public override bool IsValidDumpInputDefaultValue
        {
            get
            {
                // Only Input data is judged by content, counting as changed when Text is not
                // empty; every other data type reports true.
                if (this.DataType != DataTypes.Input)
                {
                    return true;
                }
                bool result = !string.IsNullOrEmpty(this.Text);
                return result;
            }
        }

        [Browsable(false)]
        public override TextUseageTypes TextUseage
        {
            // Text usage is fixed to Default and assignments are discarded; IsEnabledTextUseage
            // below keeps it disabled in the editor.
            get
            {
                return TextUseageTypes.Default;
            }
            set
            {
            }
        }

        /// <summary>
        /// 可変の選択機能が有効かどうかを取得、または設定します
        /// </summary>
        /// <value>可変の選択機能が有効かどうか</value>
        public override bool IsEnabledTextUseage
        {
            get
            {
                return false;
            }
        }

        public override byte[] BinaryData
        {
            // Price fields hold no binary data: the getter returns a new empty array on each call
            // and the setter discards the value, as BinaryDataString does with an empty string.
            get
            {
                return new byte[] { };
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override string BinaryDataString
        {
            get
            {
                return string.Empty;
            }
            set
            {
            }
        }

        public override bool IsEnabledBinaryData
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override bool TableConversion
        {
            // Table conversion is fixed off and TableNo fixed to 0, both setters discard their
            // values, and IsEnabledTableConversion is false.
            get
            {
                return false;
            }
            set
            {
            }
        }

        public override bool IsEnabledTableConversion
        {
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        public override int TableNo
        {
            get
            {
                return 0;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override int ExCharNo
        {
            // Passes through to the base but is hidden from the property grid.
            get
            {
                return base.ExCharNo;
            }
            set
            {
                base.ExCharNo = value;
            }
        }

        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            // Price input is checked as numeric, and InputLengthCheck below requires input;
            // neither can be changed through these setters.
            get
            {
                return InputCharCheckTypes.Numeric;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override InputLengthCheckTypes InputLengthCheck
        {
            get
            {
                return InputLengthCheckTypes.InputRequired;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join1
        {
            // Join slots 1 to 30 read the base value but discard assignments and are hidden from
            // the property grid, so a price field's joins cannot be edited through these
            // properties.
            get
            {
                return base.Join1;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join2
        {
            get
            {
                return base.Join2;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join3
        {
            get
            {
                return base.Join3;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join4
        {
            get
            {
                return base.Join4;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join5
        {
            get
            {
                return base.Join5;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join6
        {
            get
            {
                return base.Join6;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join7
        {
            get
            {
                return base.Join7;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join8
        {
            get
            {
                return base.Join8;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join9
        {
            get
            {
                return base.Join9;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join10
        {
            get
            {
                return base.Join10;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join11
        {
            get
            {
                return base.Join11;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join12
        {
            get
            {
                return base.Join12;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join13
        {
            get
            {
                return base.Join13;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join14
        {
            get
            {
                return base.Join14;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join15
        {
            get
            {
                return base.Join15;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join16
        {
            get
            {
                return base.Join16;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join17
        {
            get
            {
                return base.Join17;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join18
        {
            get
            {
                return base.Join18;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join19
        {
            get
            {
                return base.Join19;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join20
        {
            get
            {
                return base.Join20;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join21
        {
            get
            {
                return base.Join21;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join22
        {
            get
            {
                return base.Join22;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join23
        {
            get
            {
                return base.Join23;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join24
        {
            get
            {
                return base.Join24;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join25
        {
            get
            {
                return base.Join25;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join26
        {
            get
            {
                return base.Join26;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join27
        {
            get
            {
                return base.Join27;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join28
        {
            get
            {
                return base.Join28;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join29
        {
            get
            {
                return base.Join29;
            }
            set
            {
            }
        }

        [Browsable(false)]
        public override LayoutFileItemJoin Join30
        {
            get
            {
                return base.Join30;
            }
            set
            {
            }
        }

        public override bool IsEnabledSearchBarcode
        {
            // Search barcodes are not offered for price fields.
            get
            {
                return false;
            }
        }

        [Browsable(false)]
        [TypeConverterAttribute(typeof(CurrencyFormatForGuiConverter))]
        public string CurrencyFormatForGui
        {
            // Combines the resolved SymbolPosition, CommaFormat and DecimalPoint, which may be
            // inherited from a referenced price, into one format object, and turns it into display
            // text with this property's converter, CurrencyFormatForGuiConverter per its
            // attribute.
            get
            {
                string result;

                InputDevicePriceStandardFormatInfo inputDevicePriceStandardFormat = new InputDevicePriceStandardFormatInfo(
                    this.SymbolPosition,
                    this.CommaFormat,
                    this.DecimalPoint);

                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(CurrencyFormatForGui), false);
                // Without a descriptor or converter the text is null, while a conversion failure
                // gives an empty string, so the two cases stay distinct.
                TypeConverter converter = property?.Converter;

                if (converter != null)
                {
                    TypeDescriptorContext context = new TypeDescriptorContext(null, this, property);
                    try
                    {
                        // ConvertFrom produces the display string from the format object here, and
                        // the setter uses ConvertTo for the way back from text to object.
                        result = (string)converter.ConvertFrom(context, CultureInfo.CurrentUICulture, inputDevicePriceStandardFormat);
                    }
                    catch (Exception)
                    {
                        // 互換性のため無視する
                        result = string.Empty;
                    }
                }
                else
                {
                    result = null;
                }

                return result;
            }
            set
            {
                // Display strings are compared, so a value that shows the same as the current,
                // possibly inherited, format writes nothing.
                string lastValue = this.CurrencyFormatForGui;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(CurrencyFormatForGui), false);
                        TypeConverter converter = property?.Converter;

                        InputDevicePriceStandardFormatInfo currentValue;

                        if (converter != null)
                        {
                            TypeDescriptorContext context = new TypeDescriptorContext(null, this, property);
                            try
                            {
                                // If the text cannot be converted back, currentValue stays null,
                                // nothing is written and the transaction is still committed.
                                currentValue = (InputDevicePriceStandardFormatInfo)converter.ConvertTo(context, CultureInfo.CurrentUICulture, value, typeof(InputDevicePriceStandardFormatInfo));
                            }
                            catch (Exception)
                            {
                                // 互換性のため無視する
                                currentValue = null;
                            }
                        }
                        else
                        {
                            currentValue = null;
                        }

                        if (currentValue != null)
                        {
                            // All three parts are written directly to the file item rather than
                            // through the three property setters, so one undo step and one SetSize
                            // cover the whole change.
                            SetFieldValue(transaction, this.mLayoutFileItem, nameof(SymbolPosition), currentValue.CurrencySymbolPosition);
                            SetFieldValue(transaction, this.mLayoutFileItem, nameof(CommaFormat), currentValue.DigitGrouping);
                            SetFieldValue(transaction, this.mLayoutFileItem, nameof(DecimalPoint), currentValue.DecimalPoint);

                            // サイズ変更
                            SetSize();
                        }
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledCurrencyFormatForGui
        {
            get
            {
                // Editable only when this field sets its own price format.
                return this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference;
            }
        }

        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [LocalizedDisplayName("DisplayNamePriceSymbolPosition")]
        public CurrencySymbolPositionTypes SymbolPosition
        {
            get
            {
                CurrencySymbolPositionTypes result;

                // Inherits the symbol position from a referenced price, or from a calculated
                // result's Parent, unless the device lets referencing fields set their own format.
                // The referenced price may inherit in turn, so the lookup follows the chain of
                // references.
                object referenceObject = null;

                bool isAvailableSettingsPriceFormatForReference = false;
                if (this.InputDeviceInfo != null)
                {
                    isAvailableSettingsPriceFormatForReference = this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                }

                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField is LayoutItemPrice && !isAvailableSettingsPriceFormatForReference)
                {
                    referenceObject = referenceField;
                }
                else if (this.ReferenceField is LayoutItemPriceCalcResult && !isAvailableSettingsPriceFormatForReference)
                {
                    referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                }


                if (referenceObject == null)
                {
                    // Only the value read here changes; a stored Suffix stays in the file item.
                    result = ((LayoutFileItemPrice)this.mLayoutFileItem).SymbolPosition;
                    if (result == CurrencySymbolPositionTypes.Suffix)
                    {
                        // 後付けは存在しない仕様に変更。
                        result = CurrencySymbolPositionTypes.Prefix;
                    }

                    // This override applies only on the own-format path, because with an inherited
                    // format the result's Parent is read instead.
                    LayoutItemPriceCalcResult calculationResult = referenceField as LayoutItemPriceCalcResult;
                    // 税込み計算かつ小数計算結果は、記号を強制的にNoSymbolにする。
                    if (calculationResult != null && calculationResult.Parent != null
                        && calculationResult.Parent.Calculation == PriceCalculationType.TaxIncludedDecimal
                        && (calculationResult.Type == LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2
                            || calculationResult.Type == LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4))
                    {
                        result = CurrencySymbolPositionTypes.NoSymbol;
                    }
                }
                else
                {
                    result = ((LayoutItemPrice)referenceObject).SymbolPosition;
                }

                return result;
            }
            set
            {
                // The comparison uses the resolved value, not the stored one: with a stored
                // Suffix, assigning Prefix writes nothing, and while the value is inherited,
                // assigning the inherited value writes nothing.
                CurrencySymbolPositionTypes lastValue = this.SymbolPosition;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(SymbolPosition), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledSymbolPosition
        {
            get
            {

                // Editable only when this field sets its own price format.
                return this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference;
            }
        }

        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [LocalizedDisplayName("DisplayNamePriceRoundType")]
        public PriceRoundTypes RoundType
        {
            get
            {
                PriceRoundTypes result;

                // Unlike SymbolPosition and CommaFormat, rounding is inherited from a referenced
                // price or a result's Parent whatever the device's own-format flag says.
                object referenceObject;
                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField is LayoutItemPrice)
                {
                    referenceObject = referenceField;
                }
                else if (this.ReferenceField is LayoutItemPriceCalcResult)
                {
                    referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                }
                else
                {
                    referenceObject = null;
                }

                if (referenceObject == null)
                {
                    result = ((LayoutFileItemPrice)this.mLayoutFileItem).RoundType;
                }
                else
                {
                    result = ((LayoutItemPrice)referenceObject).RoundType;
                }

                // Calculation here is this item's own; a referencing field reads NoCalculation, so
                // an inherited value passes through as the referenced price reported it. The
                // stored RoundUpFirstDecimalPlace is kept and shows again under another
                // calculation type.
                if ((Calculation == PriceCalculationType.TaxIncludedDecimal ||
                    Calculation == PriceCalculationType.DiscountPercent) &&
                    result == PriceRoundTypes.RoundUpFirstDecimalPlace)
                {
                    // 切り上げ（小数１位）→　切り上げ
                    result = PriceRoundTypes.RoundUp;
                }
                return result;
            }
            set
            {
                // Compared with the stored value, so while the getter maps the value, assigning
                // the mapped value still writes it.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                PriceRoundTypes lastValue = fileItem.RoundType;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(RoundType), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledRoundType
        {
            get
            {
                // Rounding is editable only when a calculation is chosen; since Calculation reads
                // NoCalculation for Reference data, referencing fields cannot edit it.
                return this.Calculation != PriceCalculationType.NoCalculation;
            }
        }

        [LocalizedDisplayName("DisplayNamePriceRoundPoint")]
        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        public RoundPointTypes RoundPoint
        {
            get
            {
                RoundPointTypes result;

                // Inherited like RoundType; only an unreferenced field with TaxIncludedDecimal
                // gets the fixed three decimal places, whatever is stored.
                object referenceObject;
                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField is LayoutItemPrice)
                {
                    referenceObject = referenceField;
                }
                else if (this.ReferenceField is LayoutItemPriceCalcResult)
                {
                    referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                }
                else
                {
                    referenceObject = null;
                }

                if (referenceObject == null)
                {
                    if (this.Calculation == PriceCalculationType.TaxIncludedDecimal)
                    {
                        // "小数第三位"固定
                        result = RoundPointTypes.ThreePlacesofDecimals;
                    }
                    else
                    {
                        // 通常の値設定
                        result = ((LayoutFileItemPrice)this.mLayoutFileItem).RoundPoint;
                    }
                }
                else
                {
                    result = ((LayoutItemPrice)referenceObject).RoundPoint;
                }
                return result;
            }
            set
            {
                // Compared with the stored value, so while TaxIncludedDecimal hides the stored
                // point, a new assignment is still written.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                RoundPointTypes lastValue = fileItem.RoundPoint;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(RoundPoint), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledRoundPoint
        {
            get
            {
                // Disabled with no calculation and for TaxIncludedDecimal, matching the fixed
                // value the getter returns in that case.
                PriceCalculationType calculation = this.Calculation;

                bool result = true;
                result = result && calculation != PriceCalculationType.NoCalculation;
                // "小数第三位"固定
                result = result && calculation != PriceCalculationType.TaxIncludedDecimal;

                return result;
            }
        }

        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [LocalizedDisplayName("DisplayNamePriceMinValue")]
        [System.ComponentModel.DefaultValue(typeof(decimal), "0")]
        public decimal MinValue
        {
            get
            {
                decimal result;

                // When enabled, the stored minimum. When disabled, meaning Reference data or Text
                // without DataSet, the value comes from a referenced price or result Parent, or
                // else MinValueMin, which is 0 or -999999999 depending on the device.
                if (this.IsEnabledMinValue)
                {
                    result = ((LayoutFileItemPrice)this.mLayoutFileItem).MinValue;
                }
                else
                {
                    object referenceObject;
                    LayoutItemField referenceField = this.ReferenceField;
                    if (referenceField is LayoutItemPrice)
                    {
                        referenceObject = referenceField;
                    }
                    else if (this.ReferenceField is LayoutItemPriceCalcResult)
                    {
                        referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                    }
                    else
                    {
                        referenceObject = null;
                    }

                    if (referenceObject == null)
                    {
                        result = this.MinValueMin;
                    }
                    else
                    {
                        result = ((LayoutItemPrice)referenceObject).MinValue;
                    }
                }

                return result;
            }
            set
            {
                // Compared with the stored value; validation runs before the write, and SetSize
                // follows because the limits feed FieldLength.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                decimal lastValue = fileItem.MinValue;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(MinValue), false);

                        // バリデーションチェック
                        PropertyInputCheck.CheckInputMinValue(value, this, property);

                        // 設定
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(MinValue), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledMinValue
        {
            get
            {
                bool result;
                // Text data has editable limits only with DataSet, Reference data never has them,
                // and other types always do; IsEnabledMaxValue uses the same rule.
                switch (this.DataType)
                {
                    case DataTypes.Text:
                        result = this.DataSet;
                        break;
                    case DataTypes.Reference:
                        result = false;
                        break;
                    default:
                        result = true;
                        break;
                }

                return result;
            }
        }

        [Browsable(false)]
        public decimal MinValueMax
        {
            // Highest value MinValue may take. For Text and Input data a Text that parses caps it,
            // and a fixed Length caps it at that many nines; the result is floored.
            get
            {
                decimal maxValueMax;
                decimal maxValueMax2;
                DataTypes dataType = this.DataType;
                if (dataType == DataTypes.Text || dataType == DataTypes.Input)
                {
                    try
                    {
                        // An empty or non-numeric Text falls back to MaxValueMax, so only MaxValue
                        // and the Length limit apply.
                        maxValueMax = decimal.Parse(this.Text, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        maxValueMax = this.MaxValueMax;
                    }
                    if (this.VariableLength)
                    {
                        maxValueMax2 = decimal.MaxValue;
                    }
                    else
                    {
                        // Length 3 gives 999; with Text "1500" and MaxValue 2000, min(1500, 2000)
                        // is 1500, floored to 1500, then capped to 999.
                        string text = new string('9', this.Length);
                        maxValueMax2 = decimal.Parse(text, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    maxValueMax = this.MaxValueMax;
                    maxValueMax2 = decimal.MaxValue;
                }

                // Data types other than Text and Input are capped only by MaxValue and
                // MaxValueMax; a fractional cap such as 12.5 floors to 12.
                decimal minValue = Math.Floor(Math.Min(this.MaxValue, maxValueMax));
                minValue = Math.Min(minValue, maxValueMax2);

                return minValue;
            }
        }

        [Browsable(false)]
        public decimal MinValueMin
        {
            get
            {
                decimal minValueMin;

                // Negative prices are allowed only when an input device says so; the floor is then
                // -999999999, and otherwise 0.
                bool isAvailableNegativeValue = this.InputDeviceInfo != null && this.InputDeviceInfo.PriceItemInfo.IsAvailableNegativeValue;
                if (isAvailableNegativeValue)
                {
                    minValueMin = -999999999;
                }
                else
                {
                    minValueMin = 0;
                }

                return minValueMin;
            }
        }

        [System.ComponentModel.DefaultValue(typeof(decimal), "9999999999")]
        [LocalizedDisplayName("DisplayNamePriceMaxValue")]
        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        public decimal MaxValue
        {
            get
            {
                decimal maxValue;
                // Resolved the same way as MinValue, with MaxValueMax, 9999999999, as the fallback
                // when nothing is referenced.
                if (this.IsEnabledMaxValue)
                {
                    maxValue = ((LayoutFileItemPrice)this.mLayoutFileItem).MaxValue;
                }
                else
                {
                    object referenceObject;
                    LayoutItemField referenceField = this.ReferenceField;
                    if (referenceField is LayoutItemPrice)
                    {
                        referenceObject = referenceField;
                    }
                    else if (this.ReferenceField is LayoutItemPriceCalcResult)
                    {
                        referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                    }
                    else
                    {
                        referenceObject = null;
                    }

                    if (referenceObject == null)
                    {
                        maxValue = this.MaxValueMax;
                    }
                    else
                    {
                        maxValue = ((LayoutItemPrice)referenceObject).MaxValue;
                    }
                }
                return maxValue;
            }
            set
            {
                // Compared with the stored value; validation runs before the write, and SetSize
                // follows because the limits feed FieldLength.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                decimal lastValue = fileItem.MaxValue;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(MaxValue), false);

                        // バリデーションチェック
                        PropertyInputCheck.CheckInputMaxValue(value, this, property);

                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(MaxValue), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledMaxValue
        {
            get
            {
                bool result;
                switch (this.DataType)
                {
                    case DataTypes.Text:
                        result = this.DataSet;
                        break;
                    case DataTypes.Reference:
                        result = false;
                        break;
                    default:
                        result = true;
                        break;
                }

                return result;
            }
        }

        [Browsable(false)]
        public decimal MaxValueMax
        {
            // Fixed at ten nines, matching the DefaultValue attribute of MaxValue.
            get
            {
                // 固定値
                return 9999999999;
            }
        }

        [Browsable(false)]
        public decimal MaxValueMin
        {
            // Lowest value MaxValue may take, mirroring MinValueMax: at least MinValue and the
            // parsed Text, rounded up, and for a fixed Length at least the most negative value
            // that fits, with the minus sign taking one digit.
            get
            {
                decimal minValueMin;
                decimal minValueMin2;

                DataTypes dataType = this.DataType;
                if (dataType == DataTypes.Text || dataType == DataTypes.Input)
                {
                    try
                    {
                        minValueMin = decimal.Parse(this.Text, CultureInfo.InvariantCulture);
                    }
                    catch
                    {
                        // 値設定の際、エラーチェックをしているため、ここでは何もしない。
                        minValueMin = this.MinValueMin;
                    }

                    if (this.VariableLength)
                    {
                        minValueMin2 = decimal.MinValue;
                    }
                    else
                    {
                        int length = this.Length;
                        string str;
                        if (length > 1)
                        {
                            // Length 4 gives "-999"; Length 1 gives "0", since a lone minus sign
                            // holds no digit.
                            str = "-" + new string('9', length - 1);
                        }
                        else
                        {
                            str = new string('0', length);
                        }

                        minValueMin2 = decimal.Parse(str, CultureInfo.InvariantCulture);
                    }
                }
                else
                {
                    minValueMin = this.MinValueMin;
                    minValueMin2 = decimal.MinValue;
                }

                // MinValue -20, Text "150" and Length 4: max(-20, 150) is 150, its ceiling is 150,
                // and max with -999 stays 150.
                decimal maxValueMin = System.Math.Ceiling(System.Math.Max(this.MinValue, minValueMin));
                maxValueMin = System.Math.Max(maxValueMin, minValueMin2);

                return maxValueMin;
            }
        }

        [Browsable(false)]
        public decimal InputLimitMin
        {
            get
            {
                decimal result;

                // Smallest value that Length digits can show, raised to the stored minimum: Length
                // 5 gives -9999, and a stored MinValue of 0 lifts it to 0. Lengths of 0 or 1 give
                // 0.
                int length = this.Length;
                if (length > 1)
                {
                    string zeroPlaceholder = "-" + new string('9', length - 1);
                    result = decimal.Parse(zeroPlaceholder, CultureInfo.InvariantCulture);
                }
                else
                {
                    result = 0;
                }

                // The stored minimum is used, not the resolved MinValue, so a referencing field is
                // bounded by its own file item.
                result = Math.Max(result, ((LayoutFileItemPrice)this.mLayoutFileItem).MinValue);

                return result;
            }
        }

        [Browsable(false)]
        public decimal InputLimitMax
        {
            get
            {
                decimal result;

                // Length nines lowered to the stored maximum: Length 12 gives 999999999999,
                // reduced to 9999999999 by the default MaxValue; Length 0 gives 0.
                int length = this.Length;
                if (length > 0)
                {
                    string zeroPlaceholder = new string('9', length);
                    result = decimal.Parse(zeroPlaceholder, CultureInfo.InvariantCulture);
                }
                else
                {
                    result = 0;
                }

                result = Math.Min(result, ((LayoutFileItemPrice)this.mLayoutFileItem).MaxValue);

                return result;
            }
        }

        [Browsable(false)]
        public static string DecimalSeparator
        {
            get
            {
                // Used both to format limits in FieldLength and to find decimals in
                // DecimalPointMin.
                return CultureInfo.InvariantCulture.NumberFormat.CurrencyDecimalSeparator;
            }
        }

        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [LocalizedDisplayNameAttribute("DisplayNamePriceDecimalPoint")]
        [DefaultValue(0)]
        public int DecimalPoint
        {
            get
            {
                int result;

                // Inherited from a referenced price or a result Parent whatever the device flags
                // say; otherwise it is the stored count when the device supports decimal values,
                // and 0 with no device or no such support.
                object referenceObject;
                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField is LayoutItemPrice)
                {
                    referenceObject = referenceField;
                }
                else if (this.ReferenceField is LayoutItemPriceCalcResult)
                {
                    referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                }
                else
                {
                    referenceObject = null;
                }

                if (referenceObject == null)
                {
                    if (this.InputDeviceInfo != null && this.InputDeviceInfo.PriceItemInfo.IsAvailableDecimalValue)
                    {
                        result = ((LayoutFileItemPrice)this.mLayoutFileItem).DecimalPoint;
                    }
                    else
                    {
                        result = 0;
                    }
                }
                else
                {
                    result = ((LayoutItemPrice)referenceObject).DecimalPoint;
                }

                return result;
            }
            set
            {
                // Compared with the stored value, so it writes even while the getter reports an
                // inherited or forced 0; CheckInputDecimalPoint runs before the write.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                int lastValue = fileItem.DecimalPoint;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(DecimalPoint), false);

                        // バリデーションチェック
                        PropertyInputCheck.CheckInputDecimalPoint(value, this, property);

                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(DecimalPoint), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledDecimalPoint
        {
            get
            {
                // Needs device support for decimal values, and is never editable for Reference
                // data.
                bool result = this.InputDeviceInfo != null && this.InputDeviceInfo.PriceItemInfo.IsAvailableDecimalValue;
                result = this.DataType == DataTypes.Reference ? false : result;

                return result;
            }
        }

        [Browsable(false)]
        public int DecimalPointMax
        {
            get
            {
                // Upper bound for DecimalPoint; DecimalPointMin below gives the lower bound from
                // Text.
                return 2;
            }
        }

        [Browsable(false)]
        public int DecimalPointMin
        {
            get
            {
                // Digits after the separator in Text, so existing decimals are not cut: "12.345"
                // has the separator at index 2, giving 6 - 2 - 1 = 3, and "12" gives 0.
                int result;
                string text = this.Text;
                if (string.IsNullOrEmpty(text))
                {
                    result = 0;
                }
                else
                {
                    int num = text.IndexOf(LayoutItemPrice.DecimalSeparator);
                    if (num < 0)
                    {
                        result = 0;
                    }
                    else
                    {
                        result = text.Length - num - 1;
                        // A trailing separator, as in "12.", gives 0 digits, which is raised to 1.
                        if (result <= 0)
                        {
                            result = 1;
                        }
                    }
                }
                return result;
            }
        }

        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [LocalizedDisplayNameAttribute("DisplayNamePriceCommaFormat")]
        [TypeConverterAttribute(typeof(BoolTypeConverter))]
        [DefaultValue(true)]
        public bool CommaFormat
        {
            get
            {
                // Same inheritance rule as SymbolPosition: inherited only when the device does not
                // let referencing fields set their own format.
                bool isAvailableSettingsPriceFormatForReference = false;
                if (this.InputDeviceInfo != null)
                {
                    isAvailableSettingsPriceFormatForReference = this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                }

                object referenceObject = null;
                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField is LayoutItemPrice && !isAvailableSettingsPriceFormatForReference)
                {
                    referenceObject = referenceField;
                }
                else if (this.ReferenceField is LayoutItemPriceCalcResult && !isAvailableSettingsPriceFormatForReference)
                {
                    referenceObject = ((LayoutItemPriceCalcResult)referenceField).Parent;
                }

                bool result;
                if (referenceObject == null)
                {
                    result = ((LayoutFileItemPrice)this.mLayoutFileItem).CommaFormat;
                }
                else
                {
                    result = ((LayoutItemPrice)referenceObject).CommaFormat;
                }

                return result;
            }
            set
            {
                // Compared with the stored value, then written and resized in one transaction.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                bool lastValue = fileItem.CommaFormat;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(CommaFormat), value);

                        // サイズ変更
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledCommaFormat
        {
            get
            {
                return this.IsEnableSettingsPriceFormatAndFillingForDataTypeReference;
            }
        }

        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [LocalizedDisplayName("DisplayNamePriceCalculation")]
        public PriceCalculationType Calculation
        {
            get
            {
                PriceCalculationType calculation;

                // When calculation is disabled, for Reference data or a device without price
                // calculation, NoCalculation is reported whatever is stored, which also makes the
                // four SubItemPriceCalcResult getters return null.
                if (IsEnabledCalculation)
                {
                    calculation = ((LayoutFileItemPrice)this.mLayoutFileItem).Calculation;
                }
                else
                {
                    calculation = PriceCalculationType.NoCalculation;
                }

                return calculation;
            }
            set
            {
                // Compared with the stored value, not the resolved one.
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                PriceCalculationType lastValue = fileItem.Calculation;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // 計算結果
                        List<LayoutItemPriceCalcResult> destCalcResults = new List<LayoutItemPriceCalcResult>();

                        // Only results that exist now are collected; when the resolved Calculation
                        // is NoCalculation all four getters return null and no fields are scanned.
                        LayoutItemPriceCalcResult calcResult1 = this.SubItemPriceCalcResult1;
                        LayoutItemPriceCalcResult calcResult2 = this.SubItemPriceCalcResult2;
                        LayoutItemPriceCalcResult calcResult3 = this.SubItemPriceCalcResult3;
                        LayoutItemPriceCalcResult calcResult4 = this.SubItemPriceCalcResult4;
                        if (calcResult1 != null)
                        {
                            destCalcResults.Add(calcResult1);
                        }
                        if (calcResult2 != null)
                        {
                            destCalcResults.Add(calcResult2);
                        }
                        if (calcResult3 != null)
                        {
                            destCalcResults.Add(calcResult3);
                        }
                        if (calcResult4 != null)
                        {
                            destCalcResults.Add(calcResult4);
                        }

                        bool removedReference = false;

                        LayoutItemFinder layoutFinder = this.LayoutFinder;
                        // Every field that joins or references one of these results by Name has
                        // that link cleared and is resized. This runs on any change, so switching
                        // between two calculation types also drops links to the results.
                        if (0 < destCalcResults.Count && layoutFinder != null)
                        {
                            // 項目参照の削除
                            foreach (LayoutItem item in layoutFinder.AllItems)
                            {
                                LayoutItemField field = item as LayoutItemField;
                                if (field == null)
                                {
                                    continue;
                                }

                                bool isFound = false;
                                foreach (LayoutItemPriceCalcResult calcResult in destCalcResults)
                                {
                                    string joinFieldName = calcResult.Name;
                                    // Every join slot up to field.Join.Length is compared against
                                    // the result name, and each match is blanked.
                                    int joinCount = field.Join.Length;
                                    string[] joinFields = field.JoinFieldName;
                                    for (int i = 0; i < joinCount; i++)
                                    {
                                        if (joinFields[i] == joinFieldName)
                                        {
                                            field.SetJoinFieldName(i, String.Empty, true);
                                            isFound = true;
                                        }
                                    }

                                    string referenceFieldName = field.ReferenceFieldName;
                                    if (referenceFieldName == joinFieldName)
                                    {
                                        field.ReferenceFieldName = String.Empty;
                                        isFound = true;
                                    }
                                }
                                if (isFound)
                                {
                                    // 位置を定義しなおす
                                    field.SetSize();
                                    removedReference = true;
                                }
                            }
                        }

                        // The new calculation is stored only after links are cleared; this item is
                        // then resized, and the warning appears only if a link was removed, before
                        // the finally block commits.
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(Calculation), value);

                        // サイズ変更
                        SetSize();

                        if (removedReference)
                        {
                            System.Windows.Forms.MessageBox.Show(ErrorMessage.PriceCalculationChanged, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// "項目の編集"の"価格計算"が有効かどうかを取得、または設定します。
        /// </summary>
        /// <value>"項目の編集"の"価格計算"が有効かどうか</value>
        [Browsable(false)]
        public bool IsEnabledCalculation
        {
            get
            {
                bool result;
                {
                    // With no input device the calculation is allowed; with one, its
                    // IsAvailablePriceCalculation decides, and Reference data never calculates.
                    InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                    if (inputDeviceInfo == null)
                    {
                        result = true;
                    }
                    else
                    {
                        result = inputDeviceInfo.IsAvailablePriceCalculation;
                    }
                    result = result && this.DataType != DataTypes.Reference;
                }
                return result;
            }
        }

        [Browsable(false)]
        public LayoutItemPriceCalcResult SubItemPriceCalcResult1
        {
            get
            {
                LayoutItemPriceCalcResult result;

                // Null while Calculation is NoCalculation; otherwise the result is created once
                // with LayoutFinder, this item as parent and the CalcResult1 type, then reused.
                // The other three getters follow the same pattern.
                if (this.Calculation == PriceCalculationType.NoCalculation)
                {
                    result = null;
                }
                else
                {
                    if (this.mSubItemPriceCalcResult1 == null)
                    {
                        this.mSubItemPriceCalcResult1 = new LayoutItemPriceCalcResult(this.LayoutFinder, this, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult1);
                    }

                    result = this.mSubItemPriceCalcResult1;
                }

                return result;
            }
        }
        [Browsable(false)]
        public LayoutItemPriceCalcResult SubItemPriceCalcResult2
        {
            get
            {
                LayoutItemPriceCalcResult result;

                // Same pattern as the first result, with the CalcResult2 type.
                if (this.Calculation == PriceCalculationType.NoCalculation)
                {
                    result = null;
                }
                else
                {
                    if (this.mSubItemPriceCalcResult2 == null)
                    {
                        this.mSubItemPriceCalcResult2 = new LayoutItemPriceCalcResult(this.LayoutFinder, this, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2);
                    }

                    result = this.mSubItemPriceCalcResult2;
                }

                return result;
            }
        }

        [Browsable(false)]
        public LayoutItemPriceCalcResult SubItemPriceCalcResult3
        {
            get
            {
                LayoutItemPriceCalcResult result;

                // Same pattern, with the CalcResult3 type.
                if (this.Calculation == PriceCalculationType.NoCalculation)
                {
                    result = null;
                }
                else
                {
                    if (this.mSubItemPriceCalcResult3 == null)
                    {
                        this.mSubItemPriceCalcResult3 = new LayoutItemPriceCalcResult(this.LayoutFinder, this, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult3);
                    }

                    result = this.mSubItemPriceCalcResult3;
                }

                return result;
            }
        }

        [Browsable(false)]
        public LayoutItemPriceCalcResult SubItemPriceCalcResult4
        {
            get
            {
                LayoutItemPriceCalcResult result;

                // Same pattern, with the CalcResult4 type.
                if (this.Calculation == PriceCalculationType.NoCalculation)
                {
                    result = null;
                }
                else
                {
                    if (this.mSubItemPriceCalcResult4 == null)
                    {
                        this.mSubItemPriceCalcResult4 = new LayoutItemPriceCalcResult(this.LayoutFinder, this, LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4);
                    }

                    result = this.mSubItemPriceCalcResult4;
                }

                return result;
            }
        }

        [LocalizedDisplayName("DisplayNamePriceExtendReferenceObject")]
        [LocalizedCategory("DisplayNamePriceCategoryPrice")]
        [TypeConverterAttribute(typeof(BoolTypeConverter))]
        [DefaultValue(false)]
        public bool ExtendReferenceObject
        {
            get
            {
                // Read directly from the file item, not through a reference; the setter records
                // the change without resizing.
                return ((LayoutFileItemPrice)this.mLayoutFileItem).ExtendReferenceObject;
            }
            set
            {
                LayoutFileItemPrice fileItem = (LayoutFileItemPrice)this.mLayoutFileItem;
                bool lastValue = fileItem.ExtendReferenceObject;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, this.mLayoutFileItem, nameof(ExtendReferenceObject), value);
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledExReferenceObject
        {
            get
            {
                // Follows the device's support for referencing text and barcodes; with no device
                // it is false.
                bool result = false;
                if (this.InputDeviceInfo != null)
                {
                    result = this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode;
                }

                return result;
            }
        }


        #region 旧項目用プロパティ

        [Browsable(false)]
        public override bool IsEnabledUseRectangleAdjust
        {
            get
            {
                // Base value, hidden from the property grid.
                return base.IsEnabledUseRectangleAdjust;
            }
        }

        [Browsable(false)]
        public override bool IsEnabledRectangleAdjust
        {
            get
            {
                // Base value, hidden from the property grid.
                return base.IsEnabledRectangleAdjust;
            }
        }

        [Browsable(false)]
        public override bool IsEnabledTextEditingForLorveVelCompatibility
        {
            get
            {
                bool result;

                // LorveVel-compatible text editing needs a printer. With no reference, it needs area
                // definition on a non-outline printer font.
                PrinterInfo printerInfo = this.PrinterInfo;
                if (printerInfo == null)
                {
                    result = false;
                }
                else
                {
                    bool isAvailableSettingsPriceFormatForReference = false;
                    if (this.InputDeviceInfo != null)
                    {
                        isAvailableSettingsPriceFormatForReference = this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                    }

                    LayoutItemField referenceField = this.ReferenceField;
                    if (referenceField == null)
                    {
                        result = printerInfo.ModificationInfo.IsAvailableAreaDefinition
                            && this.FontType == FontTypes.PrinterFont && !this.IsOutlineFont;
                    }
                    else if (isAvailableSettingsPriceFormatForReference)
                    {
                        // With a reference and own price format allowed, the same printer
                        // conditions apply, and then decimal split parts and the second and fourth
                        // results of a TaxIncludedDecimal parent switch it off.
                        result = printerInfo.ModificationInfo.IsAvailableAreaDefinition
                            && this.FontType == FontTypes.PrinterFont && !this.IsOutlineFont;

                        if (referenceField is LayoutItemSplitResult)
                        {
                            if (((LayoutItemSplitResult)referenceField).Type == LayoutItemSplitResult.SplitResultTypes.DecimalPart)
                            {
                                // 小数部の場合は、"KeyBo互換テキスト編集"はない。
                                result = false;
                            }
                        }
                        else if (referenceField is LayoutItemPriceCalcResult)
                        {
                            // 税込み計算の小数計算結果では、項目が設定できない。
                            LayoutItemPriceCalcResult calcResult = (LayoutItemPriceCalcResult)referenceField;
                            if (calcResult.Parent.Calculation == PriceCalculationType.TaxIncludedDecimal
                                && (calcResult.Type == LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2
                                    || calcResult.Type == LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4))
                            {
                                result = false;
                            }
                        }
                    }
                    else
                    {
                        // A reference whose format is inherited does not get it.
                        result = false;
                    }
                }

                return result;
            }
        }

        [Browsable(false)]
        public override bool IsAreaDefinedForCommand
        {
            get
            {
                // When this field copies a referenced price's format, it also takes that price's
                // area flag, or the calculation parent's. Otherwise it uses its own area
                // definition, turned off when LorveVel-compatible text editing is in use.
                bool result;

                // The as casts leave null for other kinds of reference, so only prices and
                // calculated results can pass on their area flag.
                LayoutItemPrice referenceItemPrice = this.ReferenceField as LayoutItemPrice;
                LayoutItemPriceCalcResult referenceItemPriceCalcResult = this.ReferenceField as LayoutItemPriceCalcResult;

                bool isAvailableSettingsPriceFormatForReference = false;
                if (this.InputDeviceInfo != null)
                {
                    isAvailableSettingsPriceFormatForReference = this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                }

                if (referenceItemPrice != null && !isAvailableSettingsPriceFormatForReference)
                {
                    result = referenceItemPrice.IsAreaDefinedForCommand;
                }
                else if (referenceItemPriceCalcResult != null && !isAvailableSettingsPriceFormatForReference)
                {
                    result = referenceItemPriceCalcResult.Parent.IsAreaDefinedForCommand;
                }
                else
                {
                    PrinterInfo printerInfo = this.PrinterInfo;
                    // Without a printer the flag is false. With area definition available and
                    // IsAreaDefined true, the result is true, and it is then cleared by
                    // TextEditingForLorveVelCompatibility only for an outline font or when that
                    // editing is enabled.
                    result = (printerInfo == null ? false : printerInfo.ModificationInfo.IsAvailableAreaDefinition) && this.IsAreaDefined;
                    if (result)
                    {
                        if (this.IsOutlineFont || this.IsEnabledTextEditingForLorveVelCompatibility)
                        {
                            result &= !this.TextEditingForLorveVelCompatibility;
                        }
                    }
                }

                return result;
            }
        }
        #endregion

        public override bool IsInputFieldItem
        {
            get
            {
                // Text data counts as input with DataSet. A non-empty fixed text counts only on an
                // advanced-price device, with an embedded Windows font, or when another field
                // refers to it; empty text without DataSet never counts.
                bool result;

                switch (DataType)
                {
                    case DataTypes.Text:
                        // 直接入力であるか、指定したテキストが存在するか確認。
                        if (this.DataSet)
                        {
                            result = true;
                        }
                        else if (string.IsNullOrEmpty(this.Text))
                        {
                            result = false;
                        }
                        else
                        {
                            bool isAdvancePrice = this.InputDeviceInfo != null && this.InputDeviceInfo.ExtendedCommandInfo.IsAdvancedPrice;
                            bool isEmbeddingOrRefered = (this.Settings != null && this.Settings.FontEmbedding && this.FontType == FontTypes.WindowsFont) || this.IsReferredTo;
                            result = isAdvancePrice || isEmbeddingOrRefered;
                        }
                        break;
                    default:
                        result = base.IsInputFieldItem;
                        break;
                }

                return result;
            }
        }


        /// <summary>
        /// 後の項目が参照している項目となることができるかを返す。
        /// </summary>
        public override bool IsReferenceFieldItem
        {
            get
            {
                bool result;

                // For Text data, a non-empty fixed text can be referenced only on an
                // advanced-price device with a printer font or an embedded Windows font.
                bool existReferenceItem = this.InputDeviceInfo != null && this.InputDeviceInfo.ExtendedCommandInfo.IsAdvancedPrice;
                FontTypes fontType = this.FontType;
                bool isPrinterFont = fontType == FontTypes.PrinterFont;
                bool isEmbedding = this.Settings != null && this.Settings.FontEmbedding && fontType == FontTypes.WindowsFont;

                switch (DataType)
                {
                    case DataTypes.Text:
                        if (this.DataSet)
                        {
                            result = true;
                        }
                        else if (string.IsNullOrEmpty(this.Text))
                        {
                            result = false;
                        }
                        else
                        {
                            result = existReferenceItem && (isPrinterFont || isEmbedding);
                        }
                        break;
                    case DataTypes.Reference:
                        LayoutItemField referenceField = this.ReferenceField;
                        // For price, result, text, barcode and split references whose own data is
                        // Text, the same test is applied to the referenced field's DataSet and
                        // Text, but the font condition still uses this field's font.
                        if (referenceField is LayoutItemPrice || referenceField is LayoutItemPriceCalcResult
                            || referenceField is LayoutItemText || referenceField is LayoutItemBarcode || referenceField is LayoutItemSplitResult)
                        {
                            DataTypes dataType = referenceField.DataType;
                            if (dataType == DataTypes.Text)
                            {
                                // 直接入力であるか、指定したテキストが存在するか確認。
                                if (referenceField.DataSet)
                                {
                                    result = true;
                                }
                                else if (string.IsNullOrEmpty(referenceField.Text))
                                {
                                    result = false;
                                }
                                else
                                {
                                    result = existReferenceItem && (isPrinterFont || isEmbedding);
                                }
                            }
                            else
                            {
                                // 基底処理に任せる。
                                result = base.IsReferenceFieldItem;
                            }
                        }
                        else
                        {
                            // 基底処理に任せる。
                            result = base.IsReferenceFieldItem;
                        }
                        break;
                    default:
                        result = base.IsReferenceFieldItem;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// 真の場合、項目を表示する、偽の場合、項目を表示しない
        /// </summary>
        /// <returns>真の場合、項目を表示する、偽の場合、項目を表示しない</returns>
        public override bool IsAllowDisplay
        {
            get
            {
                bool result;
                switch (DataType)
                {
                    case DataTypes.Text:
                        // Empty fixed text is displayed only when the input device outputs XML;
                        // any non-empty text is displayed.
                        if (string.IsNullOrEmpty(Text))
                        {
                            InputDeviceInfo inputDeviceInfo = this.InputDeviceInfo;
                            result = (inputDeviceInfo != null && inputDeviceInfo.FormatInfo.OutputFormat == CommandOutputFormatTypes.Xml);
                        }
                        else
                        {
                            result = true;
                        }
                        break;
                    default:
                        result = base.IsAllowDisplay;
                        break;
                }
                return result;
            }
        }

        /// <summary>
        /// 真の場合、テキストの内容を印刷履歴に保存可能、偽の場合、テキストの内容を印刷履歴に保存しない。
        /// </summary>
        public override bool IsAllowPrintHistory
        {
            get
            {
                bool result;

                switch (this.DataType)
                {
                    case DataTypes.Text:
                        // 固定データの設定がない場合、保存しない。
                        result = !string.IsNullOrEmpty(this.Text) || base.IsAllowPrintHistory;
                        break;
                    default:
                        result = base.IsAllowPrintHistory;
                        break;
                }

                return result;
            }
        }

        /// <summary>
        /// 真の場合、テキストの内容を状態テーブルに保存可能、偽の場合、テキストの内容を状態テーブルに保存しない。
        /// </summary>
        public override bool IsAllowConditionTable
        {
            get
            {
                bool result;

                switch (this.DataType)
                {
                    case DataTypes.Text:
                        // 固定データの設定がない場合、保存しない。
                        result = !string.IsNullOrEmpty(this.Text) || base.IsAllowConditionTable;
                        break;
                    default:
                        result = base.IsAllowConditionTable;
                        break;
                }

                return result;
            }
        }

        public override FieldTypes FieldType
        {
            get
            {
                FieldTypes result;
                // Input items are Price fields when entered as Input, or as fixed text on an
                // advanced-price device, and Standard otherwise. Non-input items get None without
                // a reference or when the referenced field is not input, Price when the device
                // allows own format, and Reference otherwise.
                if (this.IsInputFieldItem)
                {
                    switch (this.DataType)
                    {
                        case DataTypes.Text:
                            if (this.InputDeviceInfo != null && this.InputDeviceInfo.ExtendedCommandInfo.IsAdvancedPrice)
                            {
                                result = FieldTypes.Price;
                            }
                            else
                            {
                                result = FieldTypes.Standard;
                            }
                            break;
                        case DataTypes.Input:
                            result = FieldTypes.Price;
                            break;
                        default:
                            result = FieldTypes.Standard;
                            break;
                    }
                }
                else
                {
                    LayoutItemField referenceField = this.ReferenceField;
                    if (referenceField == null)
                    {
                        result = FieldTypes.None;
                    }
                    else if (referenceField.IsInputFieldItem)
                    {
                        if (this.InputDeviceInfo != null && this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference)
                        {
                            result = FieldTypes.Price;
                        }
                        else
                        {
                            result = FieldTypes.Reference;
                        }
                    }
                    else
                    {
                        result = FieldTypes.None;
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// 項目が印刷可能であるかどうかを取得します。
        /// </summary>
        /// <param name="mode">項目の解析を行うモード</param>
        /// <returns>項目が印刷可能であるかどうか</returns>
        /// <remarks>
        /// テキスト、参照の場合だけ、固定データの値を見て判断を行う。
        /// </remarks>
        public override bool IsPrintableItem(LayoutItem.EditMode mode)
        {
            bool result;
            // A null Settings counts as zero-price printing being off.
            bool isAvailableDisplayPriceLengthZero
                = this.Settings?.ZeroPricePrinting ?? false;

            switch (this.DataType)
            {
                case DataTypes.Text:
                    if (string.IsNullOrEmpty(this.Text))
                    {
                        result = this.Printable && this.DataSet;
                    }
                    else
                    {
                        try
                        {
                            // Fixed text that parses to zero, such as "0" or "0.00", prints only
                            // when Printable and DataSet hold, unless ZeroPricePrinting is on;
                            // non-numeric text falls back to the base rule.
                            decimal priceValue = decimal.Parse(this.Text, CultureInfo.InvariantCulture);

                            if (priceValue == 0 && !isAvailableDisplayPriceLengthZero)
                            {
                                result = this.Printable && this.DataSet;
                            }
                            else
                            {
                                result = base.IsPrintableItem(mode);
                            }
                        }
                        catch
                        {
                            result = base.IsPrintableItem(mode);
                        }
                    }
                    break;
                case DataTypes.Reference:
                    // Without a referenced field the base rule applies; a referenced fixed text
                    // without a preset table is checked here, and an empty one does not print.
                    LayoutItemField referenceItem = this.ReferenceField;
                    if (referenceItem == null)
                    {
                        result = base.IsPrintableItem(mode);
                    }
                    else
                    {
                        PresetTableDefinition definition = referenceItem.PresetTableDefinition;
                        if (referenceItem.DataType == DataTypes.Text && definition == null)
                        {
                            if (string.IsNullOrEmpty(referenceItem.Text))
                            {
                                result = false;
                            }
                            else
                            {
                                // For a price or calculated result, the value tested is the
                                // price's Text, for a result its Parent's Text, not the computed
                                // value; zero does not print unless ZeroPricePrinting is on. Text
                                // and barcode references use the base rule.
                                LayoutItemPrice related;
                                if (referenceItem is LayoutItemPrice)
                                {
                                    related = (LayoutItemPrice)referenceItem;
                                }
                                else if (referenceItem is LayoutItemPriceCalcResult)
                                {
                                    related = ((LayoutItemPriceCalcResult)referenceItem).Parent;
                                }
                                else
                                {
                                    related = null;
                                }

                                if (related == null)
                                {
                                    // 参照項目の直接入力のデータを使用。
                                    result = base.IsPrintableItem(mode);
                                }
                                else
                                {
                                    try
                                    {
                                        decimal priceValue = decimal.Parse(related.Text, CultureInfo.InvariantCulture);

                                        if (priceValue == 0 && !isAvailableDisplayPriceLengthZero)
                                        {
                                            result = false;
                                        }
                                        else
                                        {
                                            result = base.IsPrintableItem(mode);
                                        }
                                    }
                                    catch
                                    {
                                        result = base.IsPrintableItem(mode);
                                    }
                                }
                            }
                        }
                        else
                        {
                            result = base.IsPrintableItem(mode);
                        }
                    }
                    break;
                default:
                    result = base.IsPrintableItem(mode);
                    break;
            }

            return result;
        }

        /// <summary>
        /// プレビューの編集に必要な情報を取得します。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>プレビューの編集に必要な情報</returns>
        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // Delegates preview editing to EditPrice.GetPreEditResult with this item and mode.
            EditPrice result = EditPrice.GetPreEditResult(this, mode, false, true);
            return result;
        }

        /// <summary>
        /// プレビューの編集に必要な情報を取得します。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>プレビューの編集に必要な情報</returns>
        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            // Delegates to EditPrice.GetEditResult; SetSize measures the text it returns.
            EditPrice result = EditPrice.GetEditResult(this, mode);

            return result;
        }

        /// <summary>
        /// プレビューの編集に必要な情報を取得します。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <param name="page">解析済みの特殊項目に対するページ番号</param>
        /// <returns>プレビューの編集に必要な情報</returns>
        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            // The page number is not used, so both overloads give the same result.
            EditPrice result = EditPrice.GetEditResult(this, mode);
            return result;
        }

        /// <summary>
        /// レイアウト定義ファイルの項目オブジェクトを作成します。
        /// </summary>
        /// <returns>レイアウト定義ファイルの項目オブジェクト</returns>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            // The casts to LayoutFileItemPrice throughout this class rely on mLayoutFileItem being
            // of this type, as created here or passed to the second constructor.
            return new LayoutFileItemPrice();
        }

        /// <summary>
        /// この項目の参照項目として指定が許可されているかどうかを取得します。
        /// </summary>
        /// <param name="referenceField">新しく参照項目となる項目</param>
        /// <param name="fieldReferenceType">判定する参照の種類</param>
        /// <param name="allFields">参照項目の情報を取得する対象</param>
        /// <returns>この項目の参照項目として指定が許可されている</returns>
        public override LayoutItemField.ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, LayoutItemField.FieldReferenceTypes fieldReferenceType, IList<LayoutItemField> allFields)
        {
            // Starts from the base verdict and narrows it in stages; once a stage yields anything
            // but Allowed, the later stages leave it unchanged.
            LayoutItemField.ReferenceFieldAllowedTypes result = base.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);

            bool existReferenceItem = false;
            if (this.InputDeviceInfo != null)
            {
                existReferenceItem = this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode;
            }

            if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
            {
                // A reference whose data sources already include this item is reported as
                // CircularReference, as when A would refer to B while B's data sources contain A.
                IList<LayoutItemField> dataSourceFields = referenceField.GetDataSourceFields(allFields);

                if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed && dataSourceFields.Contains(this))
                {
                    result = LayoutItemField.ReferenceFieldAllowedTypes.CircularReference;
                }
                if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
                {
                    bool existReferenceSequence = false;
                    if (this.InputDeviceInfo != null)
                    {
                        existReferenceSequence = this.InputDeviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber;
                    }
                    // Fields fed by a sequence cannot be referenced, except through a join field
                    // on a device that supports advanced sequence numbers.
                    bool referenceEnabled = existReferenceSequence && referenceField is LayoutItemJoinField;
                    if (!referenceEnabled)
                    {
                        foreach (LayoutItemField field in dataSourceFields)
                        {
                            if (field is LayoutItemSequence)
                            {
                                result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                                break;
                            }
                        }
                    }
                }
            }

            if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
            {
                // Only plain references pass: prices and calculated results always, and text,
                // barcode and split results when the device supports referencing them. Every other
                // reference type is refused.
                switch (fieldReferenceType)
                {
                    case FieldReferenceTypes.Reference:
                        if (referenceField is LayoutItemPrice)
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        else if (referenceField is LayoutItemPriceCalcResult)
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        else if (existReferenceItem && (referenceField is LayoutItemText || referenceField is LayoutItemBarcode || referenceField is LayoutItemSplitResult))
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        else
                        {
                            result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        }
                        break;
                    default:
                        result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        break;
                }
            }

            if (result == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
            {
                // Binary data fields are refused in a final check.
                if (referenceField is LayoutItemBinaryData)
                {
                    result = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                }
            }

            return result;
        }

        /// <summary>
        /// プリンタ情報を変更します。
        /// </summary>
        /// <param name="newDeviceInfo">新しいプリンタ情報</param>
        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection messages = new OperationMessageCollection();

            // Nothing happens when both the printer number and the input device type stay the
            // same, and an empty collection is returned then.
            if (newDeviceInfo.PrinterInfo.No != this.PrinterNo
                || newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType)
            {
                LayoutUndoTransaction transaction = StartTransaction();
                try
                {
                    // This checks the device type before the base class switches it. For fixed
                    // text on "LorveVel", right alignment becomes left and right-space filling
                    // becomes no fill.
                    if (this.InputDeviceType == "LorveVel")
                    {
                        LayoutFileItemPrice fileItemPrice = (LayoutFileItemPrice)this.mLayoutFileItem;
                        //Key-Boで右揃え設定してて固定データだったら左揃え設定にしちゃいます
                        if (fileItemPrice.HorizontalAlignment == HorizontalAlignmentTypes.Right && fileItemPrice.DataType == DataTypes.Text)
                        {
                            SetFieldValue(transaction, mLayoutFileItem, nameof(LayoutFileItemPrice.HorizontalAlignment), HorizontalAlignmentTypes.Left);
                        }
                        //Key-Boで右空白詰め設定してて固定データだったら空白詰めしない設定にしちゃいます
                        if (fileItemPrice.Filling == FillingTypes.AlignRightWithSpace && fileItemPrice.DataType == DataTypes.Text)
                        {
                            SetFieldValue(transaction, mLayoutFileItem, nameof(LayoutFileItemPrice.Filling), FillingTypes.NotFill);
                        }
                    }

                    // The base switch and its messages are recorded in the same transaction as the
                    // adjustments above.
                    OperationMessageCollection baseMessages = base.ChangePrinter(newDeviceInfo);
                    if (baseMessages != null)
                    {
                        messages.AddRange(baseMessages);
                    }
                }
                finally
                {
                    CommitTransaction(transaction);
                }
            }


            return messages;
        }

        /// <summary>
        /// サイズを標準の値に設定します。
        /// 変換には、一時実行で使用している LayoutUndoTransaction の仕組みを利用し、Undo、Redoの機能が正常に動作するように配慮しています。
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <param name="page">解析済みの特殊項目に対するページ番号</param>
        /// <param name="force">再設定を行う場合真</param>
        /// <param name="isRelativeSettingForce">絶対値で再設定を行う場合真</param>
        /// <param name="excludedItems">再設定を行わない設定の項目のリスト</param>
        /// <returns>再設定を行った設定の項目の配列</returns>
        public override IList<LayoutItem> SetSize(EditMode mode, int page, IList<LayoutItem> excludedItems, bool force, IList<LayoutItem> allItems, bool isRelativeSettingForce)
        {
            IList<LayoutItem> result;

            // Recomputes Width and Height from the measured sample text when size is forced or not
            // free, then repositions relative items for variable labels and finally resizes
            // dependent items, whose list is returned.
            LayoutUndoTransaction transaction = StartTransactionIfWorking();
            try
            {
                // サイズ指定がされて、自由の状態でなければ
                if (force || !this.FreeSize)
                {
                    // Sample text is representative when this field has DataSet, when any joined
                    // item has it, or, for a reference, when the referenced field has it.
                    bool isRepresentativeText = false;

                    EditPrice preEdit = (EditPrice)this.GetEditField(mode, page);

                    LayoutItemField referenceField = this.ReferenceField;
                    if (referenceField == null)
                    {
                        isRepresentativeText = this.DataSet;
                        if (!isRepresentativeText)
                        {
                            if (this.Join != null)
                            {
                                if (0 < this.Join.Length)
                                {
                                    isRepresentativeText = this.GetIsContainDataSetJoinItem(mode);
                                }
                            }
                        }
                    }
                    else
                    {
                        isRepresentativeText = referenceField.DataSet;
                    }

                    int fieldLength;
                    string sampleText;
                    // サンプルテキストが未設定でサイズ計算
                    bool isSampleTextUnset;
                    // For input, defined areas or representative text, EditFilling pads the sample
                    // with spaces to FieldLength bytes, so the box fits the widest formatted value
                    // rather than the current one.
                    if (preEdit.Result == EditField.EditResultType.Input || this.IsAreaDefined || isRepresentativeText)
                    {
                        fieldLength = this.FieldLength;
                        sampleText = EditField.EditFilling(preEdit.Text, FillingTypes.AlignLeftWithSpace, fieldLength, this.Encoding);
                        isSampleTextUnset = false;
                    }
                    else
                    {
                        // 指定がなければ、置き換え文字はそのまま
                        sampleText = preEdit.Text;
                        isSampleTextUnset = true;
                    }

                    Size textSize = this.GetTextExtent(sampleText, isSampleTextUnset, preEdit as IEditExChar);
                    // A dimension that measures zero is taken from the field's name as
                    // GetFieldName returns it, so an empty value still gets a visible box.
                    if (textSize.Width == 0 || textSize.Height == 0)
                    {
                        string itemName = EditField.GetFieldName(this);

                        Size nameSize = GetTextExtent(itemName, true, preEdit as IEditExChar);

                        if (textSize.Width == 0)
                        {
                            textSize.Width = nameSize.Width;
                        }

                        if (textSize.Height == 0)
                        {
                            textSize.Height = nameSize.Height;
                        }
                    }

                    int height;
                    int width;
                    // A vertical font swaps the measured width and height.
                    if (this.FontVertical)
                    {
                        width = textSize.Height;
                        height = textSize.Width;
                    }
                    else
                    {
                        width = textSize.Width;
                        height = textSize.Height;

                        if (this.IsEnabledRectangleAdjust)
                        {
                            // Rectangle adjust only widens horizontal text. Set from the detail
                            // dialog, it is added as is; otherwise a non-zero adjust inside its
                            // range is added, and one outside is clamped by storing
                            // RectangleAdjustMin or RectangleAdjustMax and adding that bound, so
                            // min -2, max 4 and adjust 7 add 4.
                            if (this.IsChangedDetailDialogRectangleAdjust)
                            {
                                width = textSize.Width + this.RectangleAdjustDot;
                            }
                            else
                            {
                                if (this.RectangleAdjustDot != 0)
                                {
                                    int value = this.RectangleAdjustDot;
                                    int min = this.RectangleAdjustMinDot;
                                    int max = this.RectangleAdjustMaxDot;

                                    if (this.RectangleAdjustDot >= this.RectangleAdjustMinDot && this.RectangleAdjustDot <= this.RectangleAdjustMaxDot)
                                    {
                                        width = textSize.Width + value;
                                    }
                                    else
                                    {
                                        if (this.RectangleAdjustDot < this.RectangleAdjustMinDot)
                                        {
                                            this.RectangleAdjust = this.RectangleAdjustMin;
                                            width = textSize.Width + min;
                                        }
                                        else
                                        {
                                            this.RectangleAdjust = this.RectangleAdjustMax;
                                            width = textSize.Width + max;
                                        }
                                    }
                                }
                            }
                        }
                    }

                    // サイズ
                    SetFieldValue(transaction, this.mLayoutFileItem, nameof(Width), width);
                    // Width and Height are written through SetFieldValue inside the transaction.
                    SetFieldValue(transaction, this.mLayoutFileItem, nameof(Height), height);
                }

                // Variable labels also reset items positioned relative to this one before the
                // dependent items are resized.
                if (this.IsVariableLabel)
                {
                    ResetRelativePositionObject(this, LayoutFinder.UserRelativeItems, transaction, mode, isRelativeSettingForce);
                }

                // 依存している項目の変更
                result = SetSizeDestinationItems(mode, page, excludedItems, allItems);
            }
            finally
            {
                CommitTransaction(transaction);
            }

            return result;
        }

        public override string Text
        {
            get
            {
                string result;

                // The text reflects the referenced field when there is one, and otherwise the
                // stored value.
                LayoutItemField referenceField = this.ReferenceField;
                if (referenceField == null)
                {
                    // 外部データ変換かつシステムテーブルを設定している場合は固定データを「0」にする
                    if (TableConversion && this.ProjectFinder?.GetProjectTable(TableNo)?.TableType == TableTypes.System && this.DataType == DataTypes.Text)
                    {
                        // Under table conversion with a system table, Text data reads "0" instead
                        // of the stored text.
                        result = "0";
                    }
                    else
                    {
                        result = ((LayoutFileItemField)this.mLayoutFileItem).Text;
                    }
                }
                else if (referenceField is LayoutItemText || referenceField is LayoutItemBarcode)
                {
                    // 参照の場合は、丸めて整数部だけにして使用。
                    string text = referenceField.GetEditField(LayoutItem.EditMode.Design).Text;
                    // Text and barcode references use their design-mode edited text; a value that
                    // parses as a non-negative double with the current culture and passes
                    // CommaCheckEditSplitResult is reduced to its rounded integer part, and
                    // anything else gives an empty string.
                    result = text;

                    if (double.TryParse(result, out var num)
                        && (0 <= num) && (EditField.CommaCheckEditSplitResult(result)))
                    {
                        result = EditSplitResult.TextSplit(result, LayoutItemSplitResult.SplitResultTypes.IntegerPartRoundNearest);
                    }
                    else
                    {
                        // 少数部、最大値以上の場合等は、空文字を返す。
                        result = string.Empty;
                    }
                }
                else if (referenceField is LayoutItemSplitResult)
                {
                    // 指定項目の値が小数でも、整数部だけを扱う。
                    result = referenceField.Text;

                    // Split results pass their Text through unchanged when valid, without
                    // rounding.
                    if (!(double.TryParse(result, out var num) && (0 <= num) && (EditField.CommaCheckEditSplitResult(result))))
                    {
                        // 少数部、最大値以上の場合等は、空文字を返す。
                        result = string.Empty;
                    }
                }
                else
                {
                    // Prices, calculated results and other fields pass their Text through
                    // unchanged.
                    result = referenceField.Text;
                }

                return result;
            }
            set
            {
                LayoutFileItemField fileItem = (LayoutFileItemField)this.mLayoutFileItem;
                // Compared with the stored text, not the referenced value the getter may show.
                string lastValue = fileItem.Text;
                if (lastValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    int numOfLength;
                    try
                    {
                        try
                        {
                            int tmpLength = fileItem.Length;
                            // テキスト

                            // データタイプがテキストの場合はバイト数チェック
                            if (this.DataType == DataTypes.Text)
                            {
                                // New length: stored 5 with "1234567" of 7 bytes gives 7, capped
                                // by LengthMax, so LengthMax 6 gives 6; shorter text never shrinks
                                // the stored length.
                                int compareLength = Encoding.GetByteCount(value);
                                int maxLength = Math.Max(compareLength, tmpLength);
                                numOfLength = Math.Min(maxLength, this.LengthMax);
                            }
                            else
                            {
                                // Data other than Text keeps the stored length.
                                numOfLength = tmpLength;
                            }

                            try
                            {
                                PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, nameof(Text), false);

                                // バリデーションチェック
                                bool isValueEqualInput = this.mInputValue == value;
                                PropertyInputCheck.CheckInputText(value, this, isValueEqualInput, property);

                                // Text and Length are written together so the stored length always
                                // holds the new text.
                                SetFieldValue(transaction, this.mLayoutFileItem, nameof(Text), value);
                                SetFieldValue(transaction, this.mLayoutFileItem, nameof(Length), numOfLength);

                                try
                                {
                                    this.UpdateSearchBarcode(false);
                                }
                                catch (WarningException ex)
                                {
                                    System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // 処理継続
                                }
                                catch (Exception)
                                {
                                    this.RollbackTransaction(transaction);
                                    throw;
                                }

                                // サイズ変更
                                SetSize();
                            }
                            catch (CharNotInRangePrinterFontException)
                            {
                                // プリンタ物文字の場合の変更
                                SetFieldValue(transaction, this.mLayoutFileItem, nameof(Text), value);
                                // CharNotInRangePrinterFontException does not stop the edit: value
                                // and length are still written, the barcode updated and the size
                                // set. The rethrow then passes the WarningException handler, so
                                // the caller sees it with the change committed and the checks
                                // after the commit skipped.
                                SetFieldValue(transaction, this.mLayoutFileItem, nameof(Length), numOfLength);

                                try
                                {
                                    // 登録まで行う。
                                    this.UpdateSearchBarcode(false);
                                }
                                catch (WarningException ex)
                                {
                                    System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                                    // 処理継続
                                }
                                catch (Exception)
                                {
                                    this.RollbackTransaction(transaction);
                                    throw;
                                }

                                SetSize();

                                throw;
                            }
                        }
                        catch (WarningException ex)
                        {
                            // Warnings from validation or the inner steps are shown and not
                            // rethrown; the transaction commits whatever was written.
                            System.Windows.Forms.MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            // 処理継続
                        }
                    }
                    finally
                    {
                        // Undo可能に
                        CommitTransaction(transaction);
                    }

                    // Clearing fixed text is committed first and then reported with
                    // NoDataException, so the caller gets an exception although the empty value is
                    // already stored.
                    if (this.DataType == DataTypes.Text && string.IsNullOrEmpty(value))
                    {
                        throw new NoDataException(ErrorMessage.NoPrintData);
                    }

                    PresetTableDefinition definition = this.PresetTableDefinition;
                    if (definition != null)
                    {
                        // With a preset table, a change in the data-set state brings the
                        // input-length-check warning, and the length warning appears on such a
                        // change or while the state stays set.
                        bool lastValueDataSet = this.DataType == DataTypes.Input && this.TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(lastValue);
                        bool currentValueDataSet = this.DataType == DataTypes.Input && this.TextUseage == TextUseageTypes.Fixed && !string.IsNullOrEmpty(value);
                        if (lastValueDataSet != currentValueDataSet)
                        {
                            ShowWarningForDifferenceOfInputLengthCheck(definition);
                        }
                        if (lastValueDataSet != currentValueDataSet || currentValueDataSet == true)
                        {
                            ShowWarningForDifferenceOfLength(definition);
                        }
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnableSettingsPriceFormatAndFillingForDataTypeReference
        {
            get
            {
                // Text and Input data always set their own format. For Reference data it holds for
                // an integer split part, text or barcode when the device supports referencing
                // them, and a price or calculated result when the device allows own format, except
                // a TaxIncludedDecimal parent's second or fourth result. No reference gives false.
                bool result = false;
                // 固定データが参照の場合だけは入力内容参照に対応しているかどうかの設定
                if (this.DataType == DataTypes.Reference)
                {
                    bool existReferenceItem = false;
                    bool isAvailableSettingsPriceFormatForReference = false;
                    if (this.InputDeviceInfo != null)
                    {
                        existReferenceItem = this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode;
                        isAvailableSettingsPriceFormatForReference = this.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                    }

                    LayoutItemField field = this.ReferenceField;
                    if (field is LayoutItemSplitResult && existReferenceItem != false)
                    {
                        LayoutItemSplitResult splitResult = (LayoutItemSplitResult)this.ReferenceField;
                        if (splitResult.Type == LayoutItemSplitResult.SplitResultTypes.IntegerPart)
                            result = true;
                    }
                    else if (field is LayoutItemPriceCalcResult && isAvailableSettingsPriceFormatForReference != false)
                    {
                        LayoutItemPriceCalcResult calcResult = (LayoutItemPriceCalcResult)this.ReferenceField;

                        // 税込み計算
                        if (calcResult.Parent.Calculation != PriceCalculationType.TaxIncludedDecimal)
                        {
                            result = true;
                        }
                        // 税込み計算で小数計算結果でないもの
                        else if (calcResult.Type != LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2
                            && calcResult.Type != LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4)
                        {
                            // 自身が小数計算でない。
                            result = true;
                        }
                    }
                    else if (field is LayoutItemText && existReferenceItem != false)
                    {
                        result = true;
                    }
                    else if (field is LayoutItemBarcode && existReferenceItem != false)
                    {
                        result = true;
                    }
                    else if (field is LayoutItemPrice)
                    {
                        if (isAvailableSettingsPriceFormatForReference)
                            result = true;
                    }

                }
                else
                {
                    // データタイプ テキスト、入力 は有効
                    result = true;
                }

                return result;
            }
        }

        /// <summary>
        /// 参照項目を取得する。
        /// </summary>
        /// <param name="allFields">検索対象となるフィールドのリスト</param>
        /// <returns>参照項目</returns>
        protected override LayoutItemField GetReferenceField(IList<LayoutItemField> allFields)
        {
            LayoutItemField result;

            // Only Reference data has a referenced field; every other data type returns null.
            if (this.DataType == DataTypes.Reference)
            {
                LayoutFileItemField fileItem = (LayoutFileItemField)this.mLayoutFileItem;
                string fieldName = fileItem.ReferenceFieldName;

                LayoutItemFinder layoutFinder = this.LayoutFinder;
                if (!string.IsNullOrEmpty(fieldName) && layoutFinder != null && allFields != null)
                {
                    // The stored name is converted to its display form only when both a finder and
                    // the field list exist; names are then matched exactly and the first match
                    // wins.
                    fieldName = LayoutItemField.ConvertReferenceFieldNameFromFileToDisplay(fieldName, layoutFinder, allFields);
                }

                result = null;
                if (!string.IsNullOrEmpty(fieldName) && allFields != null)
                {
                    foreach (LayoutItemField field in allFields)
                    {
                        if (fieldName == field.Name)
                        {
                            result = field;
                            break;
                        }
                    }
                }

                // 参照にテキストを使用できない場合、参照を解除する。
                bool existReferenceItem = false;
                if (this.InputDeviceInfo != null)
                {
                    existReferenceItem = this.InputDeviceInfo.PriceItemInfo.IsAvailableReferenceTextAndBarcode;
                }
                // Without reference text support, or with no device, text, barcode and
                // split-result matches are dropped, so every getter treats the field as
                // unreferenced while the stored name stays in the file item.
                bool result2 = existReferenceItem;
                if (result2 != true)
                {
                    if (result is LayoutItemText || result is LayoutItemBarcode || result is LayoutItemSplitResult)
                    {
                        result = null;
                    }
                }
            }
            else
            {
                result = null; // 価格フィールドの参照項目
            }
            return result;
        }
    }
}
