/*
 * Turns a price layout item into the string it will show or print, plus an edit result. The public
 * factories create an instance and run one of two edits. The pre-edit checks the raw number and
 * pads its decimals. The full edit branches on the item's data type. Text and input items go
 * through the pre-edit, a width check, zero-price blanking, currency formatting and filling.
 * Reference items first edit the referenced field and then reformat its text. Text, Result and
 * ErrorMessage from the base class are the shared state: helpers set them and throw, and the full
 * edit catches the exceptions and turns them into an error or dump-default result before running
 * the base checks.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Data;
using System.Globalization;
using System.Linq;

namespace DalleTro.Edit
{
    /// <summary>
    /// 価格印字エディット クラス
    /// </summary>
    public class EditPrice : EditField
    {
        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="price"></param>
        /// <param name="mode"></param>
        protected EditPrice(DalleTro.Elements.LayoutItemPrice price, DalleTro.Elements.LayoutItem.EditMode mode)
            : base(price, mode)
        {
        }

        /// <summary>
        /// 簡易エディット結果取得
        /// </summary>
        /// <param name="price">価格印字</param>
        /// <param name="mode">編集モード</param>
        /// <param name="replaceDecimalSeparator">小数点区切り文字変換実行フラグ</param>
        /// <param name="optimization">最適化実行フラグ</param>
        /// <returns>エディット結果</returns>
        public static EditPrice GetPreEditResult(DalleTro.Elements.LayoutItemPrice price, DalleTro.Elements.LayoutItem.EditMode mode, bool replaceDecimalSeparator, bool optimization)
        {
            // The pre-edit runs once on a fresh instance and reports failure through Result and
            // ErrorMessage, not by throwing, so callers read those after the call.
            EditPrice edit = new EditPrice(price, mode);
            edit.PerformPreEdit(replaceDecimalSeparator, optimization);
            return edit;
        }

        /// <summary>
        /// エディット結果取得
        /// </summary>
        /// <param name="price">価格印字</param>
        /// <param name="mode">編集モード</param>
        /// <returns>エディット結果</returns>
        public static EditPrice GetEditResult(DalleTro.Elements.LayoutItemPrice price, DalleTro.Elements.LayoutItem.EditMode mode)
        {
            // The item's own font type is the destination and referenced is false, so this is a
            // top-level edit, not one made on behalf of a referring item.
            EditPrice edit = new EditPrice(price, mode);
            edit.PerformEdit(price.FontType, false);
            return edit;
        }

        /// <summary>
        /// エディット実行(簡易)
        /// </summary>
        /// <param name="replaceDecimalSeparator">小数点区切り文字変換実行フラグ</param>
        /// <param name="optimization">最適化実行フラグ</param>
        protected void PerformPreEdit(bool replaceDecimalSeparator, bool optimization)
        {
            // Field is the item given to the constructor. The cast holds because both factories
            // and EditPriceReference construct this class with a LayoutItemPrice.
            DalleTro.Elements.LayoutItemPrice price = (DalleTro.Elements.LayoutItemPrice)Field;

            // Any exception below, including validation failures thrown on purpose, is caught at
            // the end and recorded as an error result, so this method reports failure through its
            // state.
            try
            {
                string decimalSeparator;
                // An invariant culture built with new is writable, so its decimal separator can be
                // set to the layout's internal separator and used to parse raw values below.
                CultureInfo ci = new CultureInfo(string.Empty, true);
                ci.NumberFormat.NumberDecimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;

                // アイテムで設定されている文字列を取得
                switch (price.DataType)
                {
                    case DalleTro.Files.DataTypes.Text:
                        Text = price.Text;
                        Result = EditResultType.Normal;
                        break;

                    case DalleTro.Files.DataTypes.Input:
                        // In command mode the text comes from the input limits, not the item text,
                        // and the longer limit string is used. With min -5 and max 100 the lengths
                        // are 2 and 3, so max is used. On equal lengths max wins too.
                        if (Mode == DalleTro.Elements.LayoutItem.EditMode.Command)
                        {
                            string min = price.InputLimitMin.ToString(ci);
                            string max = price.InputLimitMax.ToString(ci);

                            if (min.Length <= max.Length)
                            {
                                Text = max;
                            }
                            else
                            {
                                Text = min;
                            }
                        }
                        else
                        {
                            Text = price.Text;
                        }
                        // Input items get the Input result in both branches, so the NoData
                        // downgrade in PerformEdit, which looks for Normal, does not apply to
                        // them.
                        Result = EditResultType.Input;
                        break;

                    // Reference and other data types are not handled by the pre-edit and end as an
                    // error result with the data type message.
                    default:
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
                }

                // dummy only receives the parsed value; the parse serves as a yes/no test.
                decimal dummy;

                // Empty text skips both the length check and the numeric check and goes on to the
                // decimal-place logic with no separator found.
                if (!string.IsNullOrEmpty(Text))
                {
                    // 可変長以外は入力可能桁数を超えたらエラー
                    CheckLength(price);
                    // The length check's outcome is read from Result and rethrown with its
                    // message, so the outer catch records it like the other failures.
                    if (Result == EditResultType.Error)
                    {
                        throw new InvalidOperationException(ErrorMessage);
                    }

                    // 小数として入力が可能かチェックする
                    string input = Text.Replace(",", ci.NumberFormat.NumberDecimalSeparator);
                    // Only a leading sign and a decimal point are allowed, so spaces, group
                    // separators and exponents fail. Commas were already turned into the decimal
                    // separator, so "1,5" parses as one and a half, while "1,000,5" holds two
                    // points and fails.
                    NumberStyles styles = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
                    bool result = decimal.TryParse(input, styles, ci, out dummy);
                    if (!result)
                    {
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditPriceNotNumericError);
                    }
                }

                // 小数点桁数未入力なら、小数点の入力はNG
                int point = price.DecimalPoint;
                // The internal separator is searched for first and the comma second, so text
                // holding both is measured from the internal separator.
                int index = Text.IndexOf(DalleTro.Elements.LayoutItemPrice.DecimalSeparator); // 小数点
                if (index < 0)
                {
                    index = Text.IndexOf(","); // 小数点
                }

                if (index >= 0)
                {
                    // A field set for zero decimal places rejects any separator in the text, even
                    // one followed only by zeros.
                    if (point == 0)
                    {
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditPriceDecimalPointError);
                    }

                    // The digits after the separator are counted and compared with the allowed
                    // places. For "12<sep>345" the separator is at index 2 and the length is 6, so
                    // 6 - 2 - 1 = 3 places, which fails when DecimalPoint is 2.
                    int inputPoint = Text.Length - index - 1;
                    if (point < inputPoint)
                    {
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditPriceDecimalPointError);
                    }
                }

                // 最適化 - 整数部の先頭の0を省略する
                string integerPart;
                string decimalPart;
                // Optimisation rewrites the integer part through a decimal round trip, which drops
                // leading zeros: "007<sep>50" becomes "7<sep>50" and a bare "000" becomes "0".
                if (optimization)
                {
                    if (index < 0)
                    {
                        integerPart = Text;
                        decimalPart = string.Empty;
                    }
                    else
                    {
                        // decimalPart keeps the separator as its first character, so joining the
                        // two parts restores the text with only the integer digits changed.
                        integerPart = Text.Substring(0, index);
                        decimalPart = Text.Substring(index);
                    }

                    // ゼロサプレス - 整数部0回避
                    if (integerPart.Length > 0)
                    {
                        // Guarded by the non-empty check, so text that starts with the separator
                        // keeps its empty integer part and is not parsed here.
                        decimal integer = decimal.Parse(integerPart, CultureInfo.InvariantCulture);
                        integerPart = integer.ToString(CultureInfo.InvariantCulture);

                        Text = integerPart + decimalPart;

                        // The separator position moves to match the shortened integer part, so the
                        // character read below is still the separator.
                        if (index >= 0)
                        {
                            index = integerPart.Length;
                        }
                    }
                }

                // With no separator in the text, the internal separator becomes the output
                // default. Otherwise the character actually found is kept, which may be a comma.
                if (index < 0)
                {
                    decimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;
                }
                else
                {
                    decimalSeparator = Text[index].ToString();
                }

                // 小数点設定
                try
                {
                    // Decimal padding applies only to non-empty text, on a field with decimal
                    // places, in modes other than ExCommand. In ExCommand the text stays as
                    // entered apart from optimisation.
                    if (!string.IsNullOrEmpty(Text)
                        && 0 < point
                        && Mode != DalleTro.Elements.LayoutItem.EditMode.ExCommand)
                    {
                        string input = Text.Replace(",", ci.NumberFormat.NumberDecimalSeparator);
                        decimal decimalValue = decimal.Parse(input, ci);
                        // The F format fixes the number of places and pads with zeros: with point
                        // 2, "12<sep>5" becomes "12<sep>50" and "12" becomes "12<sep>00".
                        string format = "F" + point.ToString(CultureInfo.InvariantCulture);

                        // When requested, the output separator is the one the printer expects.
                        // Otherwise the separator found in the text earlier is reused.
                        if (replaceDecimalSeparator)
                        {
                            // 印字時小数点区切文字 - 印字時小数点区切り文字
                            DalleTro.PrinterInfos.PrinterInfo printerInfo = price.PrinterInfo;
                            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = price.InputDeviceInfo;

                            // Without printer or input-device information the current culture's
                            // currency decimal separator is used. ClearCachedData makes the
                            // culture reread its settings instead of serving cached values.
                            if (printerInfo == null || inputDeviceInfo == null)
                            {
                                CultureInfo.CurrentCulture.ClearCachedData();
                                NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
                                decimalSeparator = numberFormat.CurrencyDecimalSeparator;
                            }
                            else
                            {
                                DalleTro.PrinterInfos.InputDevicePriceItemInfo info = inputDeviceInfo.PriceItemInfo;

                                // Only the arbitrarily specified symbol type consults the layout
                                // settings. A missing settings object or an empty separator falls
                                // back to the device's default separator.
                                if (info.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.ArbitrarilySpecified)
                                {
                                    DalleTro.Elements.LayoutSettings settings = price.Settings;
                                    if (settings == null)
                                    {
                                        decimalSeparator = null;
                                    }
                                    else
                                    {
                                        decimalSeparator = settings.CurrencyDecimalSeparator;
                                    }

                                    if (string.IsNullOrEmpty(decimalSeparator))
                                    {
                                        decimalSeparator = info.DefaultDecimalSeparator;
                                    }
                                }
                                else
                                {
                                    decimalSeparator = info.DefaultDecimalSeparator;
                                }
                            }

                            // Any failure in this block is swallowed by the empty catch below,
                            // which leaves Text as it was after optimisation.
                            CultureInfo cultureInfo = new CultureInfo(string.Empty, true);
                            cultureInfo.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                            Text = decimalValue.ToString(format, cultureInfo);
                        }
                        else
                        {
                            // Same formatting as the branch above, using the separator taken from
                            // the text or the internal default.
                            CultureInfo cultureInfo = new CultureInfo(string.Empty, true);
                            cultureInfo.NumberFormat.NumberDecimalSeparator = decimalSeparator;
                            Text = decimalValue.ToString(format, cultureInfo);
                        }
                    }
                }
                catch
                {
                }
            }
            catch (Exception exception)
            {
                // On failure Text stays as it was at the failure point; only Result and
                // ErrorMessage mark the failure.
                Result = EditResultType.Error;
                ErrorMessage = exception.Message;
            }
        }

        /// <summary>
        /// エディット処理実行
        /// </summary>
        /// <param name="destinationFontType">出力先のフォント種別</param>
        /// <param name="referenced">参照エディットフラグ</param>
        protected void PerformEdit(DalleTro.PrinterInfos.FontTypes destinationFontType, bool referenced)
        {
            // EditPriceReference also reaches this method for a referenced price item, passing
            // referenced as true and the referring item's font type.
            DalleTro.Elements.LayoutItemPrice price = (DalleTro.Elements.LayoutItemPrice)Field;

            try
            {
                // referencedFormat says whether the input device allows the price format for
                // referencing items; without device info it is false.
                bool referencedFormat = false;
                if (price.InputDeviceInfo != null)
                {
                    referencedFormat = price.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
                }

                CultureInfo cultureInfo = new CultureInfo(string.Empty, true);
                cultureInfo.NumberFormat.NumberDecimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;

                // 文字以外のアイテムで設定されている文字列を取得
                switch (price.DataType)
                {
                    case DalleTro.Files.DataTypes.Text:
                        // Formatting inside the text-input edit is suppressed only when this edit
                        // is made for a referring item and the device allows referenced
                        // formatting; in that case the referrer does the formatting.
                        EditPriceTextInput(price, Mode, destinationFontType, referenced && referencedFormat);
                        // Printer-font range checks run only for top-level printable items; a
                        // referenced edit leaves them to the referring item.
                        if (!referenced && price.Printable)
                        {
                            EditField.IsInPrinterFontCharRange(Text, price);
                        }
                        break;

                    case DalleTro.Files.DataTypes.Input:
                        EditPriceTextInput(price, Mode, destinationFontType, referenced && referencedFormat);
                        if (!referenced && price.Printable)
                        {
                            // Both input limits are formatted the way a value would print and each
                            // is passed to the range check, covering the symbol and separators
                            // either bound can produce.
                            string min = price.InputLimitMin.ToString(cultureInfo);
                            string max = price.InputLimitMax.ToString(cultureInfo);
                            bool printerFont = (destinationFontType == DalleTro.PrinterInfos.FontTypes.PrinterFont);

                            string textMin = EditPriceFormat(min, price.CommaFormat, price.SymbolPosition, price.DecimalPoint, true, price, printerFont);
                            string textMax = EditPriceFormat(max, price.CommaFormat, price.SymbolPosition, price.DecimalPoint, true, price, printerFont);
                            EditField.IsInPrinterFontCharRange(textMin, price);
                            EditField.IsInPrinterFontCharRange(textMax, price);
                        }
                        break;

                    case DalleTro.Files.DataTypes.Reference:
                        // EditPriceReference fills Text and Result from the referenced field
                        // before the range checks below.
                        EditPriceReference(price, price.LayoutFinder, Mode);
                        if (!referenced && price.Printable)
                        {
                            DalleTro.Elements.LayoutItemField priceRef = price.ReferenceField;

                            // The range check used depends on the referenced item's data type;
                            // other data types get no range check here.
                            switch (priceRef.DataType)
                            {
                                case DalleTro.Files.DataTypes.Text:
                                    EditField.IsInPrinterFontCharRange(Text, price);
                                    break;

                                case DalleTro.Files.DataTypes.Input:
                                    bool printerFont = (destinationFontType == DalleTro.PrinterInfos.FontTypes.PrinterFont);
                                    string textMin = null;
                                    string textMax = null;

                                    // A referenced price item's limits are formatted with this
                                    // item's comma, symbol and decimal settings, but with the
                                    // referenced item supplying device and currency settings.
                                    if (priceRef is DalleTro.Elements.LayoutItemPrice)
                                    {
                                        DalleTro.Elements.LayoutItemPrice priceCalc = (DalleTro.Elements.LayoutItemPrice)priceRef;

                                        string min = priceCalc.InputLimitMin.ToString(cultureInfo);
                                        string max = priceCalc.InputLimitMax.ToString(cultureInfo);

                                        textMin = EditPriceFormat(min, price.CommaFormat, price.SymbolPosition, price.DecimalPoint, true, priceCalc, printerFont);
                                        textMax = EditPriceFormat(max, price.CommaFormat, price.SymbolPosition, price.DecimalPoint, true, priceCalc, printerFont);
                                    }
                                    else if (priceRef is DalleTro.Elements.LayoutItemPriceCalcResult)
                                    {
                                        DalleTro.Elements.LayoutItemPriceCalcResult priceCalc = (DalleTro.Elements.LayoutItemPriceCalcResult)priceRef;
                                        decimal min = priceCalc.InputLimitMin;
                                        decimal max = priceCalc.InputLimitMax;
                                        // decimal keeps trailing zeros in its scale, so a whole
                                        // value such as 100.00 is replaced by its truncation and
                                        // prints as "100", not "100.00". Values with a fraction
                                        // keep their digits.
                                        if (min == decimal.Truncate(min))
                                        { 
                                            min = decimal.Truncate(min);
                                        }
                                        if (max == decimal.Truncate(max))
                                        { 
                                            max = decimal.Truncate(max);
                                        }

                                        string minValue = min.ToString(cultureInfo);
                                        string maxValue = max.ToString(cultureInfo);

                                        // Calculation-result limits are formatted by
                                        // EditPriceCalcResult's own routine, again with this
                                        // item's comma and symbol settings.
                                        textMin = EditPriceCalcResult.EditPriceCalcResultFormat(minValue, price.CommaFormat, price.SymbolPosition, true, priceCalc, printerFont);
                                        textMax = EditPriceCalcResult.EditPriceCalcResultFormat(maxValue, price.CommaFormat, price.SymbolPosition, true, priceCalc, printerFont);
                                    }
                                    else
                                    {
                                        // Other referenced types yield empty limit strings, which
                                        // the checks below skip.
                                        textMin = string.Empty;
                                        textMax = string.Empty;
                                    }

                                    if (!string.IsNullOrEmpty(textMin))
                                    { 
                                        EditField.IsInPrinterFontCharRange(textMin, price);
                                    }

                                    if (!string.IsNullOrEmpty(textMax))
                                    { 
                                        EditField.IsInPrinterFontCharRange(textMax, price);
                                    }
                                    break;
                            }
                        }
                        break;

                    default:
                        throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditDataTypeError);
                }
            }
            catch (DumpInputDefaultValueRequiredException)
            {
                // A dump-mode edit without a valid default shows a filler of nines in the field's
                // format in place of a value, flagged with its own result.
                bool printerFont = (destinationFontType == DalleTro.PrinterInfos.FontTypes.PrinterFont);
                Text = GetDumpDefaultInputValue(price, printerFont);
                Result = EditResultType.DumpDefaultInputValue;
            }
            catch (Exception exception)
            {
                // エラーメッセージ出力は落とさない
                Text = EditFilling(string.Empty, DalleTro.PrinterInfos.FillingTypes.AlignLeftWithSpace, price.FieldLength, price.Encoding);
                // On any other failure Text becomes spaces filling the field length, so the field
                // keeps its width while the error is reported.
                Result = EditResultType.Error;
                ErrorMessage = exception.Message;
            }

            // An edit that succeeded but produced no text is downgraded to NoData; Input, Error
            // and dump results are left as set.
            if (string.IsNullOrEmpty(Text) && Result == EditResultType.Normal)
            {
                Result = EditResultType.NoData;
            }

            // These field checks run after both successful and caught-failure paths;
            // CheckCurrencySymbol returns early when Result is already Error.
            CheckFieldName(price);
            CheckLength(price);
            CheckFont(price, Mode);
            CheckCurrencySymbol(price, Mode);
            CheckDataSet(price);
        }

        /// <summary>
        /// テキスト入力方式のエディット処理実行
        /// </summary>
        /// <param name="price">価格印字</param>
        /// <param name="mode">編集モード</param>
        /// <param name="destinationFontType">出力先のフォント種別</param>
        /// <param name="referenced">参照エディットフラグ</param>
        private void EditPriceTextInput(DalleTro.Elements.LayoutItemPrice price, DalleTro.Elements.LayoutItem.EditMode mode, DalleTro.PrinterInfos.FontTypes destinationFontType, bool referenced)
        {
            Encoding encoding;

            // The enablement check for the current data type runs first; other data types fall
            // through without one.
            switch (price.DataType)
            {
                case DalleTro.Files.DataTypes.Text:
                    price.CheckEnabledDataTypeText();
                    break;

                case DalleTro.Files.DataTypes.Input:
                    price.CheckEnabledDataTypeInput();
                    break;
            }

            encoding = price.Encoding;

            // コマンドエディットの価格(金額/消費税/非外字)は運用を空白で埋める
            if ((mode == DalleTro.Elements.LayoutItem.EditMode.Command)
                && (price.FieldType == DalleTro.Elements.FieldTypes.Price)
                && (destinationFontType != DalleTro.PrinterInfos.FontTypes.ExternalFont))
            {
                // In command mode a price field not drawn in an external font is output as spaces
                // of the field length and marked Input, and the method returns, skipping every
                // later step.
                Text = EditField.EditFilling(string.Empty, DalleTro.PrinterInfos.FillingTypes.AlignLeftWithSpace, price.FieldLength, encoding);
                Result = EditResultType.Input;
                return;
            }

            switch (mode)
            {
                // In both dump modes a missing or invalid default aborts with the dedicated
                // exception, which PerformEdit turns into the nines filler.
                case DalleTro.Elements.LayoutItem.EditMode.DumpPreview:
                case DalleTro.Elements.LayoutItem.EditMode.DumpPrint:
                    if (!price.IsValidDumpInputDefaultValue)
                    {
                        throw new DumpInputDefaultValueRequiredException();
                    }
                    break;
            }

            // The pre-edit runs with neither separator replacement nor optimisation, so the value
            // keeps its leading zeros and the internal separator. Its text and result are copied,
            // and an error is rethrown.
            EditPrice preEdit = GetPreEditResult(price, mode, false, false);
            Text = preEdit.Text;
            Result = preEdit.Result;

            if (Result == EditResultType.Error)
            {
                throw new InvalidOperationException(preEdit.ErrorMessage);
            }

            // 最大桁数を取得
            if (!price.VariableLength)
            {
                // For fixed-length fields the width needed by the range is worked out. If both
                // limits are negative, the length of max is used: -5 gives "-5", so 2. If both are
                // positive, the length of min is used: 100 gives 3. Any other range, such as one
                // including zero, needs 1.
                decimal min = price.MinValue;
                decimal max = price.MaxValue;
                int maxLength;

                if ((min < 0) && (max < 0))
                {
                    string maxText = max.ToString(CultureInfo.InvariantCulture);
                    maxLength = maxText.Length;
                }
                else if ((0 < min) && (0 < max))
                {
                    string minText = min.ToString(CultureInfo.InvariantCulture);
                    maxLength = minText.Length;
                }
                else
                {
                    maxLength = 1;
                }

                // 最大桁数チェック
                if (price.Length < maxLength)
                {
                    // A field length shorter than that width cannot hold the limit and fails with
                    // the minimum-value message.
                    throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditPriceLengthLessThanMinimumValueError);
                }
            }

            switch (mode)
            {
                // Zero-price blanking applies to the design, preview, test print and dump modes;
                // other modes, such as ExCommand, keep a zero value.
                case DalleTro.Elements.LayoutItem.EditMode.Design:
                case DalleTro.Elements.LayoutItem.EditMode.Preview:
                case DalleTro.Elements.LayoutItem.EditMode.DumpPreview:
                case DalleTro.Elements.LayoutItem.EditMode.TestPrint:
                case DalleTro.Elements.LayoutItem.EditMode.DumpPrint:
                    try
                    {
                        bool zeroPricePrinting;

                        // Without layout settings zero-price printing counts as off, so zero
                        // values are blanked.
                        DalleTro.Elements.LayoutSettings settings = price.Settings;
                        if (settings == null)
                        {
                            zeroPricePrinting = false;
                        }
                        else
                        {
                            zeroPricePrinting = settings.ZeroPricePrinting;
                        }

                        if (!zeroPricePrinting)
                        {
                            CultureInfo ci = new CultureInfo(string.Empty, true);
                            ci.NumberFormat.NumberDecimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;

                            // The zero test reads the item's raw Text, not the pre-edited text. A
                            // parse failure is swallowed by the empty catch and leaves Text
                            // unchanged.
                            string tempValue = price.Text.Replace(",", ci.NumberFormat.NumberDecimalSeparator);
                            decimal value = decimal.Parse(tempValue, ci);

                            // Blank text then skips the length check and formatting below but is
                            // still filled to the field length.
                            if (value == 0)
                            {
                                // 0円の時は空白で埋める
                                Text = string.Empty;
                            }
                        }
                    }
                    catch
                    {
                    }
                    break;
            }

            if (Text.Length > 0)
            {
                // 編集桁数チェック
                CheckLength(price);
                // The length check is repeated on the pre-edited text, and its error is rethrown
                // so PerformEdit records it.
                if (Result == EditResultType.Error)
                {
                    throw new InvalidOperationException(ErrorMessage);
                }

                // 参照時はフォーマットを行わない
                if (!referenced)
                {
                    switch (mode)
                    {
                        // ExCommand output is a bare number with no grouping and no symbol. A
                        // decimal count of -1 makes EditPriceFormat take the places from the text,
                        // and the internal separator is kept.
                        case DalleTro.Elements.LayoutItem.EditMode.ExCommand:
                            // 運用登録用文字列出力の場合
                            Text = EditPriceFormat(Text, false, DalleTro.PrinterInfos.CurrencySymbolPositionTypes.NoSymbol, -1, false, price, false);
                            break;

                        default:
                            // カンマフォーマット、記号付加
                            {
                                // Other modes get the item's grouping, symbol position and places
                                // and the printer's separators. Yen-sign substitution applies when
                                // the destination is a printer font.
                                bool printerFont = (destinationFontType == DalleTro.PrinterInfos.FontTypes.PrinterFont);
                                Text = EditPriceFormat(Text, price.CommaFormat, price.SymbolPosition, price.DecimalPoint, true, price, printerFont);
                            }
                            break;
                    }
                }
            }

            // 可変長以外のみ、桁埋めを行う
            if (mode != DalleTro.Elements.LayoutItem.EditMode.ExCommand
                && !price.VariableLength)
            {
                // Filling pads to the field length with the item's filling type after formatting,
                // so the symbol and separators count toward the width.
                Text = EditFilling(Text, price.Filling, price.FieldLength, encoding);
            }
        }

        /// <summary>
        /// 参照エディット処理実行
        /// </summary>
        /// <param name="price">価格印字</param>
        /// <param name="finder">レイアウトアイテム検索情報</param>
        /// <param name="mode">編集モード</param>
        private void EditPriceReference(DalleTro.Elements.LayoutItemPrice price, DalleTro.Finder.LayoutItemFinder finder, DalleTro.Elements.LayoutItem.EditMode mode)
        {
            // Reference edits start with the enablement and reference checks; a missing referenced
            // field is then an error.
            price.CheckEnabledDataTypeReference();

            // 参照エラーチェック
            EditField.CheckReferenceField(price);

            // 参照先アイテム取得
            DalleTro.Elements.LayoutItemField priceRef = price.ReferenceField;
            if (priceRef == null)
            {
                throw new InvalidOperationException(DalleTro.Language.ErrorMessage.EditReferenceFieldNotSetError);
            }

            // 参照先で文字列変換
            EditField edit = null;

            // The referenced item is edited according to its kind. A price item is edited
            // recursively with referenced true and this item's font type, so its printer-font
            // range checks are left to this item.
            if (priceRef is DalleTro.Elements.LayoutItemPrice)
            {
                EditPrice editPrice = new EditPrice((DalleTro.Elements.LayoutItemPrice)priceRef, mode);
                editPrice.PerformEdit(price.FontType, true);
                edit = editPrice;
            }
            else if (priceRef is DalleTro.Elements.LayoutItemPriceCalcResult)
            {
                // Calculation and split results use their own edit classes, given this item's font
                // type or this item itself; any other field uses its own GetEditField.
                EditPriceCalcResult editCalc = new EditPriceCalcResult((DalleTro.Elements.LayoutItemPriceCalcResult)priceRef, mode);
                editCalc.PerformEdit(price.FontType);
                edit = editCalc;
            }
            else if (priceRef is DalleTro.Elements.LayoutItemSplitResult)
            {
                EditSplitResult editSplit = new EditSplitResult((DalleTro.Elements.LayoutItemSplitResult)priceRef, mode);
                editSplit.PerformEdit(price);
                edit = editSplit;
            }
            else
            {
                edit = priceRef.GetEditField(mode);
            }

            // The referenced edit's result and text become this item's starting point and are
            // adjusted below.
            Result = edit.Result;

            // 参照先の文字列
            Text = edit.Text;

            // A split result with no data may still carry text; its commas are removed.
            if (priceRef is DalleTro.Elements.LayoutItemSplitResult && Text != null && Result == EditResultType.NoData)
            {
                Text = Text.Replace(",", "");
            }

            // 編集エラーチェック
            if (Result != EditResultType.Error)
            {
                // Text and barcode references must hold numbers. The referenced field may be at
                // most 10 long, and its text is rounded to the nearest integer part by the split
                // routine.
                if ((priceRef is DalleTro.Elements.LayoutItemText) || (priceRef is DalleTro.Elements.LayoutItemBarcode))
                {
                    if (edit.Field.Length > 10)
                    {
                        Result = EditResultType.Error;
                        string fieldName = price.ReferenceFieldName.TrimStart(new char[] { ' ' });
                        throw new InvalidOperationException(string.Format(
                            CultureInfo.InvariantCulture,
                            DalleTro.Language.ErrorMessage.EditReferenceFieldDataError,
                            fieldName, string.Format(DalleTro.Language.ErrorMessage.ValueCountExceedsMax, 10)));
                    }

                    Text = EditSplitResult.TextSplit(edit.Text, DalleTro.Elements.LayoutItemSplitResult.SplitResultTypes.IntegerPartRoundNearest);

                    // Empty split text becomes NoData. Text made only of spaces keeps the
                    // referenced result and goes straight to comma removal.
                    if (string.IsNullOrEmpty(Text))
                    {
                        Result = EditResultType.NoData;
                    }
                    else if (!string.IsNullOrEmpty(Text.Trim(new char[] { ' ' })))
                    {
                        double val;
                        // The text is parsed as a double with the current culture. It counts as a
                        // price only when it is non-negative and passes the split-result comma
                        // check.
                        if (double.TryParse(Text, out val) && 0 <= val && CommaCheckEditSplitResult(Text))
                        {
                            // A zero after splitting is rechecked against the original referenced
                            // text, and only an exact zero there becomes NoData. So "0.4", split
                            // to "0", keeps its result.
                            if (val == 0)
                            {
                                try
                                {
                                    CultureInfo ci = new CultureInfo(string.Empty, true);
                                    ci.NumberFormat.NumberDecimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;

                                    string tempValue = edit.Text.Replace(",", ci.NumberFormat.NumberDecimalSeparator);
                                    decimal decimalValue = decimal.Parse(tempValue, ci);

                                    if (decimalValue == 0)
                                    {
                                        // 0円の時は空白で埋める
                                        Result = EditResultType.NoData;
                                    }
                                }
                                catch
                                {
                                }
                            }
                            else
                            {
                                // A non-zero value may be at most 10 characters long after
                                // splitting.
                                if (Text.Length > 10)
                                {
                                    Result = EditResultType.Error;
                                    string fieldName = price.ReferenceFieldName.TrimStart(new char[] { ' ' });
                                    throw new InvalidOperationException(string.Format(
                                        CultureInfo.InvariantCulture,
                                        DalleTro.Language.ErrorMessage.EditReferenceFieldDataError,
                                        fieldName, string.Format(DalleTro.Language.ErrorMessage.ValueCountExceedsMax, 10)));
                                }
                            }
                        }
                        else
                        {
                            // Non-numeric or negative text from an input field with no data set is
                            // an error whatever the mode.
                            if (priceRef.DataType == DalleTro.Files.DataTypes.Input && !priceRef.DataSet)
                            {
                                Result = EditResultType.Error;
                                string fieldName = price.ReferenceFieldName.TrimStart(new char[] { ' ' });
                                throw new InvalidOperationException(string.Format(
                                    CultureInfo.InvariantCulture,
                                    DalleTro.Language.ErrorMessage.EditReferenceFieldDataError,
                                    fieldName, DalleTro.Language.ErrorMessage.EditPriceNotPositiveNumericError));
                            }
                            else
                            {
                                // Otherwise design, command and ExCommand modes accept the value
                                // as NoData, while the remaining modes fail.
                                switch (mode)
                                {
                                    case DalleTro.Elements.LayoutItem.EditMode.Design:
                                    case DalleTro.Elements.LayoutItem.EditMode.Command:
                                    case DalleTro.Elements.LayoutItem.EditMode.ExCommand:
                                        Result = EditResultType.NoData;
                                        break;
                                    default:
                                        Result = EditResultType.Error;
                                        {
                                            string fieldName = price.ReferenceFieldName.TrimStart(new char[] { ' ' });
                                            throw new InvalidOperationException(string.Format(
                                                CultureInfo.InvariantCulture,
                                                DalleTro.Language.ErrorMessage.EditReferenceFieldDataError,
                                                fieldName, DalleTro.Language.ErrorMessage.EditPriceNotPositiveNumericError));
                                        }
                                }
                            }
                        }
                    }

                    // Commas are removed before formatting, because EditPriceFormat would read
                    // them as decimal separators.
                    Text = Text.Replace(",", "");
                }
            }

            // フォーマットフラグ
            bool format = true;

            // 編集時小数点指定位置フラグ
            bool pointEdit = false;

            // 記号位置
            DalleTro.PrinterInfos.CurrencySymbolPositionTypes symbolPosition = price.SymbolPosition;

            // 参照先価格計算結果(消費税入り(小数あり)の場合)なら、書式は使用しない
            DalleTro.Elements.LayoutItemPriceCalcResult calcResult = null;
            // The format flag, pointEdit, the symbol position and grouping are set from the
            // referenced kind before the final formatting step.
            bool groupFormat = price.CommaFormat;

            if (priceRef is DalleTro.Elements.LayoutItemPriceCalcResult)
            {
                calcResult = (DalleTro.Elements.LayoutItemPriceCalcResult)priceRef;

                // A tax-included decimal calculation's CalcResult2 and CalcResult4 stay
                // unformatted, so their text keeps its own decimals.
                if ((calcResult.Parent.Calculation == DalleTro.Files.PriceCalculationType.TaxIncludedDecimal)
                    && ((calcResult.Type == DalleTro.Elements.LayoutItemPriceCalcResult.CalcResultTypes.CalcResult2)
                        || (calcResult.Type == DalleTro.Elements.LayoutItemPriceCalcResult.CalcResultTypes.CalcResult4)))
                {
                    format = false;
                }
            }
            else if (priceRef is DalleTro.Elements.LayoutItemSplitResult)
            {
                DalleTro.Elements.LayoutItemSplitResult splitResult = (DalleTro.Elements.LayoutItemSplitResult)priceRef;

                // A split result's decimal part stays unformatted and sets pointEdit, which also
                // keeps command mode from replacing it with nines.
                if (splitResult.Type == DalleTro.Elements.LayoutItemSplitResult.SplitResultTypes.DecimalPart)
                {
                    format = false;
                    pointEdit = true;
                }
            }

            // 参照時の書式
            bool referencedFormat = false;
            if (price.InputDeviceInfo != null)
            {
                referencedFormat = price.InputDeviceInfo.PriceItemInfo.IsAvailableSettingsPriceFormatForReference;
            }

            // カンマフォーマット、記号付加
            if (referencedFormat)
            {
                // Referenced formatting happens here only when the device allows it; otherwise the
                // referenced text passes through unformatted and unfilled.
                switch (mode)
                {
                    case DalleTro.Elements.LayoutItem.EditMode.Command:
                        if (Text.Length > 0 && !pointEdit)
                        {
                            // In command mode non-empty text is replaced by nines as long as this
                            // item's Length, so 5 gives "99999", and then formatted. The output
                            // therefore has the width of a full-length value.
                            Text = new string('9', price.Length);
                            Text = EditPriceFormat(Text, groupFormat, symbolPosition, price.DecimalPoint, true, price, (price.FontType == DalleTro.PrinterInfos.FontTypes.PrinterFont));
                        }
                        break;

                    default:
                        {
                            double number;
                            // In other modes the text is formatted only when it parses as a
                            // positive number, or as any number from a calculation result;
                            // non-numeric text stays as it is.
                            if (double.TryParse(Text, out number))
                            {
                                if (0 < number || calcResult != null)
                                {
                                    bool printerFont = (price.FontType == DalleTro.PrinterInfos.FontTypes.PrinterFont);

                                    if (format)
                                    {
                                        Text = EditPriceFormat(Text, groupFormat, symbolPosition, price.DecimalPoint, true, price, printerFont);
                                    }
                                }
                            }
                        }
                        break;
                }

                // 桁埋め
                if (price.IsEnabledFilling)
                {
                    // Filling here depends on IsEnabledFilling, not on VariableLength as in the
                    // text-input path.
                    Text = EditFilling(Text, price.Filling, price.FieldLength, price.Encoding);
                }
            }

            // A referenced edit that fell back to a dump default is raised again as the dump
            // exception, so PerformEdit replaces this item's text with its own default.
            if (edit.Result == EditResultType.DumpDefaultInputValue)
            {
                throw new DumpInputDefaultValueRequiredException();
            }

            // NoData clears the text, discarding any formatting or filling applied above.
            if (Result == EditResultType.NoData)
            {
                Text = string.Empty;
                return;
            }

            // エラー時は例外
            if (Result == EditResultType.Error)
            {
                // Errors are rethrown with the referenced field name, leading spaces trimmed, and
                // the referenced edit's message.
                string fieldName = price.ReferenceFieldName.TrimStart(new char[] { ' ' });
                string error =
                    string.Format(CultureInfo.InvariantCulture, DalleTro.Language.ErrorMessage.EditReferenceFieldDataError, fieldName, edit.ErrorMessage);
                throw new InvalidOperationException(error);
            }
        }

        /// <summary>
        /// ダンプモードの金額印字フィールドの入力デフォルト値を取得する
        /// </summary>
        /// <param name="price">金額印字フィールド</param>
        /// <param name="useAlternativeSymbol">￥記号と似た見栄えの記号の使用</param>
        public static string GetDumpDefaultInputValue(DalleTro.Elements.LayoutItemPrice price, bool useAlternativeSymbol)
        {
            // For a calculation-result reference the decimal count comes from the rounding point:
            // two places gives 1, three places gives 2, anything else gives 0.
            int decimalPoint;
            DalleTro.Elements.LayoutItemPriceCalcResult calcResult = price.ReferenceField as DalleTro.Elements.LayoutItemPriceCalcResult;
            if (calcResult == null)
            {
                decimalPoint = price.DecimalPoint;
            }
            else
            {
                switch (price.RoundPoint)
                {
                    case DalleTro.Files.RoundPointTypes.TwoPlacesofDecimals:
                        decimalPoint = 1;
                        break;
                    case DalleTro.Files.RoundPointTypes.ThreePlacesofDecimals:
                        decimalPoint = 2;
                        break;
                    default:
                        decimalPoint = 0;
                        break;
                }
            }

            string decimalPart;                 // 小数部
            if (decimalPoint > 0)
            {
                // The decimal part is the internal separator followed by that many nines.
                decimalPart = new string('9', decimalPoint);
                decimalPart = DalleTro.Elements.LayoutItemPrice.DecimalSeparator + decimalPart;
            }
            else
            {
                decimalPart = string.Empty;
            }

            string integerPart;                 // 整数部
            if (calcResult == null)
            {
                // Without a calculation reference the integer part is Length nines. With one, the
                // decimal part's length is taken out of the result's length: length 8 with 2
                // decimals and a one-character separator leaves 5 nines.
                integerPart = new string('9', price.Length);
            }
            else
            {
                integerPart = new string('9', calcResult.Length - decimalPart.Length);
            }

            // The formatting below uses price.DecimalPoint, not the count computed above. So
            // "99999<sep>99" on an item with DecimalPoint 0 prints rounded to a whole number.
            string dumpDefaultValue = integerPart + decimalPart;         // ダンプデフォルト値

            // 記号のコンマ属性付加
            string text = EditPriceFormat(dumpDefaultValue, price.CommaFormat, price.SymbolPosition, price.DecimalPoint, true, price, useAlternativeSymbol);

            return text;
        }

        /// <summary>
        /// 金額印字エディット結果から、通貨記号付き文字列取得
        /// </summary>
        /// <param name="text">編集結果</param>
        /// <param name="groupFormat">カンマフォーマット</param>
        /// <param name="symbolPosition">記号位置</param>
        /// <param name="decimalPoint">小数点桁数</param>
        /// <param name="replaceDecimalSeparator">小数点区切り文字変換フラグ</param>
        /// <param name="price">印字時の記載条件取得の解析対象となる価格印字</param>
        /// <param name="useAlternativeSymbol">￥記号と似た見栄えの記号の使用</param>
        /// <returns>通貨記号付き文字列</returns>
        public static string EditPriceFormat(string text, bool groupFormat, DalleTro.PrinterInfos.CurrencySymbolPositionTypes symbolPosition, int decimalPoint, bool replaceDecimalSeparator, DalleTro.Elements.LayoutItemField price, bool useAlternativeSymbol)
        {
            // The currency symbol and separators are resolved first. The text is then parsed as a
            // decimal, with commas read as decimal separators, and reformatted with N or F and the
            // resolved separators. Last, the symbol is added at the chosen end.
            string currencySymbol;
            string currencyDecimalSeparator;
            string currencyGroupSeparator;

            // Device settings are used only when both printer and input-device info exist; if
            // either is missing, the current culture's currency settings apply.
            DalleTro.PrinterInfos.PrinterInfo info = price.PrinterInfo;
            DalleTro.PrinterInfos.InputDeviceInfo inputDevice = price.InputDeviceInfo;

            // 印字時の通貨設定取得
            if (info == null || inputDevice == null)
            {
                CultureInfo.CurrentCulture.ClearCachedData();
                NumberFormatInfo numberFormat = CultureInfo.CurrentCulture.NumberFormat;
                currencySymbol = numberFormat.CurrencySymbol;
                currencyDecimalSeparator = numberFormat.CurrencyDecimalSeparator;
                currencyGroupSeparator = numberFormat.CurrencyGroupSeparator;
            }
            else
            {
                DalleTro.PrinterInfos.InputDevicePriceItemInfo info2 = inputDevice.PriceItemInfo;

                // Fixed, Optional and unknown symbol types use the device defaults.
                // ArbitrarilySpecified reads the layout settings, and each of the three values
                // falls back to its default separately when missing or empty.
                switch (info2.SymbolType)
                {
                    case DalleTro.PrinterInfos.CurrencySymbolTypes.Fixed:
                    case DalleTro.PrinterInfos.CurrencySymbolTypes.Optional:
                        currencySymbol = info2.DefaultCurrencySymbol;
                        currencyDecimalSeparator = info2.DefaultDecimalSeparator;
                        currencyGroupSeparator = info2.DefaultGroupSeparator;
                        break;

                    case DalleTro.PrinterInfos.CurrencySymbolTypes.ArbitrarilySpecified:
                        DalleTro.Elements.LayoutSettings settings = price.Settings;
                        if (settings == null)
                        {
                            currencySymbol = null;
                            currencyDecimalSeparator = null;
                            currencyGroupSeparator = null;
                        }
                        else
                        {
                            currencySymbol = settings.CurrencySymbol;
                            currencyDecimalSeparator = settings.CurrencyDecimalSeparator;
                            currencyGroupSeparator = settings.CurrencyGroupSeparator;
                        }

                        if (string.IsNullOrEmpty(currencySymbol))
                        {
                            currencySymbol = info2.DefaultCurrencySymbol;
                        }
                        if (string.IsNullOrEmpty(currencyDecimalSeparator))
                        {
                            currencyDecimalSeparator = info2.DefaultDecimalSeparator;
                        }
                        if (string.IsNullOrEmpty(currencyGroupSeparator))
                        {
                            currencyGroupSeparator = info2.DefaultGroupSeparator;
                        }
                        break;

                    default:
                        currencySymbol = info2.DefaultCurrencySymbol;
                        currencyDecimalSeparator = info2.DefaultDecimalSeparator;
                        currencyGroupSeparator = info2.DefaultGroupSeparator;
                        break;
                }
            }

            if (useAlternativeSymbol)
            {
                Encoding enc = price.Encoding;

                // 入力デバイスの解釈する文字コードで、￥マークを正しく解釈できるか確認する
                string yenSign = "¥";
                // The yen sign is encoded and decoded with the item's encoding. If it does not
                // come back unchanged, a backslash replaces it in the symbol.
                byte[] yenMark = enc.GetBytes(yenSign);
                string yenMarkAfterConvert = enc.GetString(yenMark);

                // 正しく解釈できない場合、￥の代わりに、\で代用する
                if (yenSign != yenMarkAfterConvert)
                {
                    currencySymbol = currencySymbol.Replace('¥', '\\');
                }

                // ノーブレークスペースを半角空白に変換する
                currencySymbol = currencySymbol.Replace('\u00A0', ' ');
                // When useAlternativeSymbol is set, no-break spaces become plain spaces in the
                // symbol and both separators.
                currencyDecimalSeparator = currencyDecimalSeparator.Replace('\u00A0', ' ');
                currencyGroupSeparator = currencyGroupSeparator.Replace('\u00A0', ' ');
            }

            // Without separator replacement the internal separator is kept for output, as the
            // ExCommand path requests.
            if (!replaceDecimalSeparator)
            {
                currencyDecimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;
            }

            string priceText = text;

            // 小数点桁数
            int point;
            // A negative decimalPoint takes the places from the text: the last internal separator,
            // else the last comma, gives Length - index - 1. So "12<sep>345" yields 3, and text
            // with neither yields 0.
            if (decimalPoint >= 0)
            {
                point = decimalPoint;
            }
            else
            {
                int index = priceText.LastIndexOf(DalleTro.Elements.LayoutItemPrice.DecimalSeparator);
                if (index < 0)
                {
                    index = priceText.LastIndexOf(",");
                }

                if (index < 0)
                {
                    point = 0;
                }
                else
                {
                    point = Math.Max(0, priceText.Length - index - 1);
                }
            }

            // フォーマット取得
            string format;
            // N adds group separators and F does not. For 1234567.5 with two places, group "," and
            // decimal ".", N gives "1,234,567.50" and F gives "1234567.50".
            if (groupFormat)
            {
                format = "N";
            }
            else
            {
                format = "F";
            }

            format += point.ToString(CultureInfo.InvariantCulture);

            // フォーマット変換
            CultureInfo cultureInfo = new CultureInfo(string.Empty, true);
            cultureInfo.NumberFormat.NumberDecimalSeparator = DalleTro.Elements.LayoutItemPrice.DecimalSeparator;
            string tempText = priceText.Replace(",", cultureInfo.NumberFormat.NumberDecimalSeparator);

            // Commas were turned into the internal separator before this parse, so a comma in the
            // input is read as a decimal point, never as a group separator. A parse failure throws
            // to the caller.
            decimal value = decimal.Parse(tempText, cultureInfo);
            // A second writable invariant culture carries the resolved separators for output,
            // keeping the invariant group size of three.
            cultureInfo = new CultureInfo(string.Empty, true);
            cultureInfo.NumberFormat.NumberDecimalSeparator = currencyDecimalSeparator;
            cultureInfo.NumberFormat.NumberGroupSeparator = currencyGroupSeparator;
            priceText = value.ToString(format, cultureInfo);

            // 通貨記号付加
            switch (symbolPosition)
            {
                // Prefix and Suffix attach the resolved symbol; NoSymbol and any other position
                // return the number alone.
                case DalleTro.PrinterInfos.CurrencySymbolPositionTypes.Prefix:
                    priceText = currencySymbol + priceText;
                    break;

                case DalleTro.PrinterInfos.CurrencySymbolPositionTypes.Suffix:
                    priceText = priceText + currencySymbol;
                    break;

                default:
                    break;
            }

            return priceText;
        }

        /// <summary>
        /// 金額/消費税(内税)アイテムが参照するレイアウトアイテム().通貨記号の属性情報から、
        /// 外字エディット結果を取得する
        /// </summary>
        /// <param name="price">金額/消費税(内税)アイテム、又は、金額アイテムが参照するレイアウトアイテム</param>
        /// <param name="exCharInfos">外字形状情報リスト</param>
        /// <returns>通貨記号の文字コード(金額/消費税(内税)アイテムで使用する文字で編集した値)</returns>
        public static char EditCurrencySymbol(DalleTro.Elements.LayoutItemField price, System.Collections.Generic.IList<EditExCharInfo> exCharInfos)
        {
            // With no list to collect into, the symbol code is returned as 0.
            if (exCharInfos == null)
            {
                return (char)0;
            }

            EditExCharInfo editExCharInfo = new EditExCharInfo(price);

            // When ExChar is zero nothing is added to the list and zero is returned.
            if (editExCharInfo.ExChar != (char)0)
            {
                bool exist = false;
                {
                    // The loop body is empty. The iterator compares entry i with the new info, by
                    // character and bitmap size, before advancing, and the condition stops at the
                    // first match, so each character and size pair is added once.
                    for (int i = 0; i < exCharInfos.Count && !(exist); exist = (exCharInfos[i].ExChar == editExCharInfo.ExChar
                                                                    && exCharInfos[i].Bitmap.Size == editExCharInfo.Bitmap.Size), i++)
                    {
                    }
                }

                if (!exist)
                {
                    exCharInfos.Add(editExCharInfo);
                }
            }

            return editExCharInfo.ExChar;
        }

        /// <summary>
        /// プリンタフォント使用時、通貨記号が印字フォントに存在しない場合はエラーにする。
        /// </summary>
        /// <param name="price">価格印字</param>
        /// <param name="mode">編集モード</param>
        private void CheckCurrencySymbol(DalleTro.Elements.LayoutItemPrice price, DalleTro.Elements.LayoutItem.EditMode mode)
        {
            // The check is skipped for ExCommand, for error results, for non-printable items, for
            // items without a symbol, for fonts other than the printer font and when device info
            // is missing.
            if (mode == DalleTro.Elements.LayoutItem.EditMode.ExCommand)
            {
                return;
            }

            bool printable = price.IsPrintableItem(mode);

            if (Result == EditResultType.Error || !printable)
            { 
                return;
            }

            if (price.SymbolPosition == DalleTro.PrinterInfos.CurrencySymbolPositionTypes.NoSymbol)
            {
                return;
            }

            if (price.FontType != DalleTro.PrinterInfos.FontTypes.PrinterFont)
        	{
                return;
        	}

            DalleTro.PrinterInfos.InputDeviceInfo inputDevice = price.InputDeviceInfo;
            if (inputDevice == null)
            {
                return;
            }

            // For the Optional symbol type every symbol in the CurrencySymbol list must include
            // the item's printer font number among its font infos. The first symbol without it
            // sets the error and ends the check.
            if (inputDevice.PriceItemInfo.SymbolType == DalleTro.PrinterInfos.CurrencySymbolTypes.Optional)
            {
                int fontNo = price.PrinterFontNo;
                bool exist;

                foreach (DalleTro.Elements.CurrencySymbolItem currencySymbol in DalleTro.Elements.CurrencySymbol.Items)
                {
                    exist = false;
                    foreach (DalleTro.Elements.CurrencySymbolFontInfo fontInfo in currencySymbol.FontInfos)
                    {
                        if (fontInfo.FontNo == fontNo)
                        {
                            exist = true;
                            break;
                        }
                    }

                    if (!exist)
                    {
                        Result = EditResultType.Error;
                        ErrorMessage = DalleTro.Language.ErrorMessage.EditPriceCurrencySymbolNotFoundError;
                        return;
                    }
                }
            }
        }
    }
}
