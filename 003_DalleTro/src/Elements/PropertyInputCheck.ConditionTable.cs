/*
 * Validates values typed into layout element properties and throws an exception with a localized,
 * formatted message when a value breaks a rule; a value that passes returns silently. The checked
 * values include display-line positions and counts, print-history fields, condition-table names
 * and judgment values, preset-table definitions and raw table values. Several checks come in
 * pairs: the PropertyDescriptor overload resolves a display name through GetParameterName and
 * forwards to the string overload, which does the work. Limits come from the element's device or
 * printer information, reached through its finder, parent or own properties. When that information
 * is missing, some checks skip validation and others fall back to an unbounded limit or the
 * platform's default encoding.
 */
using System;
using System.Text;
using System.Globalization;
using System.ComponentModel;

namespace DalleTro.Elements
{
    public partial class PropertyInputCheck
    {
        //入力値チェック
        public static void CheckInputDisplayLineStartPos(int inputValue, LayoutInputDisplayLine displayLine, string parameterName)
        {
            // A line with no field name is not validated, so any start position is accepted until
            // a field is assigned.
            if (string.IsNullOrEmpty(displayLine.FieldName)) { return; }

            // Without a finder, settings or input device info there is no LCD width to check
            // against, so the value is accepted.
            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo
                = displayLine.LayoutFinder?.Settings?.InputDeviceInfo;
            if (inputDeviceInfo is null) { return; }

            // prefferdSize is the length of the LCD row chosen by DispLineNo, so DispLineNo must
            // be a valid index into LcdRows.
            int prefferdSize = inputDeviceInfo.LcdInfo.LcdRows[displayLine.DispLineNo].Length;
            const int min = 1;
            // The largest start still fits Count characters inside the row. For a row of 16 and
            // Count 5, max = min(16, 12) = 12, and starting at 12 covers positions 12 to 16. The
            // Math.Min with prefferdSize caps max when Count is zero or negative.
            int max = Math.Min(prefferdSize, prefferdSize - displayLine.Count + 1);
            // When Count exceeds the row, the formula drops below 1: a row of 16 with Count 20
            // gives -3. The clamp turns this into the range 1..1, so only 1 is accepted and the
            // single-value message is shown.
            max = Math.Max(max, min);

            if (inputValue < min || inputValue > max)
            {
                string message;
                // Leading spaces are removed from the parameter name before it goes into the
                // message.
                string parameter = parameterName.TrimStart(' ');
                // Equal bounds leave exactly one legal value, so the message names that value
                // instead of a range.
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputRangeError, parameter, min, max);
                }
                throw new System.ArgumentException(message);
            }
        }

        //入力値チェック
        public static void CheckInputDisplayLineCount(int inputValue, LayoutInputDisplayLine displayLine, PropertyDescriptor propertyDescriptor)
        {
            // Resolves the property's display name, then runs the same check as the string
            // overload.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputDisplayLineCount(inputValue, displayLine, parameterName);
        }

        //入力値チェック
        public static void CheckInputDisplayLineCount(int inputValue, LayoutInputDisplayLine displayLine, string parameterName)
        {
            // This mirrors the start-position check with the roles of StartPos and Count swapped,
            // so editing either one keeps the line inside its row.
            if (string.IsNullOrEmpty(displayLine.FieldName)) { return; }

            DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo = displayLine.LayoutFinder?.Settings?.InputDeviceInfo;
            if (inputDeviceInfo is null) { return; }

            int prefferdSize = inputDeviceInfo.LcdInfo.LcdRows[displayLine.DispLineNo].Length;
            const int min = 1;
            // The count is limited by the space left after StartPos. For a row of 16 and StartPos
            // 12, max = min(16, 5) = 5, which fills positions 12 to 16.
            int max = Math.Min(prefferdSize, prefferdSize - displayLine.StartPos + 1);
            // If StartPos lies past the row end, max is clamped to 1, and the single-value message
            // asks for exactly 1.
            max = Math.Max(max, min);

            if (inputValue < min || inputValue > max)
            {
                string message;
                string parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputRangeError, parameter, min, max);
                }
                throw new System.ArgumentException(message);
            }
        }

        //入力値チェック
        public static void CheckInputPrintHistoryFieldName(string inputValue, LayoutPrintHistoryItem printHistoryItem)
        {
            // An empty name clears the field reference and is always allowed.
            if (string.IsNullOrEmpty(inputValue)) { return; }

            // A LengthMax of zero or less means the item can hold no field at all, so any
            // non-empty name is rejected.
            int maxLength = printHistoryItem.LengthMax;
            if (maxLength <= 0)
            {
                throw new System.ArgumentException(DalleTro.Language.ErrorMessage.InputPrintHistoryFieldNameError);
            }

            // The name is looked up among the layout's items. If the finder is missing or the item
            // is not a LayoutItemField, item is null and the name passes.
            LayoutItemField item =
                printHistoryItem.LayoutFinder?.GetLayoutItem(inputValue) as LayoutItemField;

            // A field is rejected when its ReferenceFieldLength exceeds the item's LengthMax,
            // unless IsEnabledJoinFieldCopyLength returns true for the field and its Length. For
            // example, LengthMax 10 and ReferenceFieldLength 12 give an error.
            if (item is not null && !LayoutItemField.IsEnabledJoinFieldCopyLength(item, item.Length)
                && (maxLength < item.ReferenceFieldLength))
            {
                throw new System.ArgumentException(DalleTro.Language.ErrorMessage.InputPrintHistoryFieldNameError);
            }       
        }

        //入力値チェック
        public static void CheckInputPrintHistoryStart(int inputValue, LayoutPrintHistoryItem printHistoryItem
            , PropertyDescriptor propertyDescriptor)
        {
            // Forwards with the property's display name as the parameter name.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputPrintHistoryStart(inputValue, printHistoryItem, parameterName);
        }

        //入力値チェック
        public static void CheckInputPrintHistoryStart(int inputValue, LayoutPrintHistoryItem printHistoryItem
            , string parameterName)
        {
            string fieldName = printHistoryItem.FieldName;
            // Start positions matter only once a field is assigned, so an item without one accepts
            // any value.
            if (string.IsNullOrEmpty(fieldName)) { return; }

            // Both bounds come from the item itself and are inclusive.
            int min = printHistoryItem.StartMin;
            int max = printHistoryItem.StartMax;

            if (inputValue < min || inputValue > max)
            {
                string message;
                // The message names both the field and the parameter, so the user can tell which
                // history item failed.
                string field = fieldName.TrimStart(' ');
                string parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputPrintHistoryOtherThanSpecifiedValueError, field, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputPrintHistoryRangeError, field, parameter, min, max);
                }
                throw new System.ArgumentException(message);
            }
        }

        //入力値チェック
        public static void CheckInputPrintHistoryLength(int inputValue, LayoutPrintHistoryItem printHistoryItem
            , PropertyDescriptor propertyDescriptor)
        {
            // Forwards with the property's display name as the parameter name.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputPrintHistoryLength(inputValue, printHistoryItem, parameterName);
        }

        //入力値チェック
        public static void CheckInputPrintHistoryLength(int inputValue, LayoutPrintHistoryItem printHistoryItem
            , string parameterName)
        {
            // Trimming happens before the empty test, so a field name made only of spaces counts
            // as empty and skips the check.
            string fieldName = printHistoryItem.FieldName.TrimStart(' ');
            if (string.IsNullOrEmpty(fieldName)) { return; }

            int min = printHistoryItem.LengthMin;
            int max = printHistoryItem.LengthMax;

            // Everything below runs only for an out-of-range value. The combined-length note is
            // added to the range message and never raises an error by itself.
            if (inputValue < min || inputValue > max)
            {
                // Without device info, fieldMax stays 0, which turns off the combined-length note
                // further down.
                DalleTro.PrinterInfos.InputDeviceInfo deviceInfo = printHistoryItem.InputDeviceInfo;
                DalleTro.PrinterInfos.InputDeviceFormatInfo formatInfo;
                int itemMax;
                int fieldMax;
                if (deviceInfo is null)
                {
                    itemMax = 0;
                    fieldMax = 0;
                }
                else
                {
                    formatInfo = deviceInfo.FormatInfo;
                    itemMax = formatInfo.PrintHistoryItemLengthMax;
                    // fieldMax limits the summed length of all items in the parent history.
                    fieldMax = formatInfo.PrintHistoryFieldLengthMax;
                }
                if (itemMax <= 0) { itemMax = int.MaxValue; }

                string field = fieldName.TrimStart(' ');
                string parameter = parameterName.TrimStart(' ');

                //印字履歴アイテム全体サイズ計算
                int totalSize = 0;
                // The total is the lengths of the sibling items plus the proposed value, which
                // stands in for this item's current length. For example, siblings of 8 and 6 with
                // an input of 10 give 24.
                LayoutPrintHistory history = printHistoryItem.Parent;
                if (history is not null)
                {
                    foreach (LayoutPrintHistoryItem item in history.Items)
                    {
                        // The item being edited is skipped by reference so that its old length is
                        // not counted alongside the new one.
                        if (item != printHistoryItem)
                        {
                            totalSize += item.Length;
                        }
                    }
                }
                totalSize += inputValue;

                //サイズオーバーした場合はエラー
                string message;
                // A fieldMax of zero or less means the total is unlimited. With the example total
                // of 24 and a fieldMax of 20, the over-length text opens the message.
                if (totalSize > fieldMax && fieldMax > 0)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputPrintHistoryOverTotalLengthError, fieldMax);
                }
                else
                {
                    // Starting from an empty string lets the range message below stand alone when
                    // the total fits.
                    message = string.Empty;
                }

                //入力値チェックエラー
                if (min == max)
                {
                    // The += appends the range text after any combined-length text, so both
                    // reasons appear in one exception.
                    message += string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputPrintHistoryOtherThanSpecifiedValueError, field, parameter, min);
                }
                else
                {
                    message += string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputPrintHistoryRangeError, field, parameter, min, max);
                }

                throw new System.ArgumentException(message);
            }
        }

        //入力値チェック
        public static void CheckInputConditionTableFieldName(string inputValue, LayoutConditionTableItem conditionTableItem)
        {
            // Follows the same rule as the print-history field name check, but against the
            // constant maxLength instead of an item property.
            if (string.IsNullOrEmpty(inputValue)) { return; }

            const int maxLength = 32;
            if (maxLength <= 0)
            {
                throw new System.ArgumentException(DalleTro.Language.ErrorMessage.InputPrintHistoryFieldNameError);
            }

            // A missing finder, or a name that does not resolve to a LayoutItemField, leaves item
            // null, and the name is accepted.
            LayoutItemField item =
                conditionTableItem.LayoutFinder?.GetLayoutItem(inputValue) as LayoutItemField;

            // A field longer than maxLength is rejected unless join-field copy length is enabled
            // for it. The print-history field-name message is used for this error.
            if (item is not null && !LayoutItemField.IsEnabledJoinFieldCopyLength(item, item.Length)
                && (maxLength < item.ReferenceFieldLength))
            {
                throw new System.ArgumentException(DalleTro.Language.ErrorMessage.InputPrintHistoryFieldNameError);
            }
        }

        //入力値チェック
        public static void CheckInputConditionTableActionItemName(string inputValue, LayoutConditionTableActionItem conditionTableActionItem)
        {
            // Applies the same field-length rule to the item name of a condition-table action.
            if (string.IsNullOrEmpty(inputValue)) { return; }

            const int maxLength = 32;
            if (maxLength <= 0)
            {
                throw new System.ArgumentException(DalleTro.Language.ErrorMessage.InputPrintHistoryFieldNameError);
            }

            // The lookup uses the action item's own finder, so a detached action accepts any name.
            LayoutItemField item =
                conditionTableActionItem.LayoutFinder?.GetLayoutItem(inputValue) as LayoutItemField;

            if (item is not null && !LayoutItemField.IsEnabledJoinFieldCopyLength(item, item.Length)
                && (maxLength < item.ReferenceFieldLength))
            {
                throw new System.ArgumentException(DalleTro.Language.ErrorMessage.InputPrintHistoryFieldNameError);
            }
        }

        //入力値チェック
        public static void CheckInputConditionTableValue1(string inputValue, LayoutConditionTableItem conditionTableItem)
        {
            // Length is counted in bytes in the printer's encoding, or in Encoding.Default when
            // there is no printer info or encoding. A character that encodes to two bytes
            // therefore uses two units of LengthMax.
            System.Text.Encoding encoding = conditionTableItem.PrinterInfo?.Encoding ?? System.Text.Encoding.Default;
            // The length test runs first, so an over-long value reports length even when it is
            // also not numeric.
            if (encoding.GetByteCount(inputValue) > conditionTableItem.LengthMax)
            {
                // The descriptor is fetched only to put the property's display name into the
                // message.
                PropertyDescriptor propertyDescriptor
                    = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue1), false);
                string parameter = GetParameterName(propertyDescriptor);
                string message = string.Format(CultureInfo.InvariantCulture,
                    DalleTro.Language.ErrorMessage.ConditionTableJudgmentValueOverLength, parameter, conditionTableItem.LengthMax);
                // The judgment-value checks throw InvalidOperationException, where most other
                // checks in this class throw ArgumentException.
                throw new System.InvalidOperationException(message);
            }

            // Numeric and ordering rules apply only to the Value format type. Any other format
            // accepts any text that fits the byte limit.
            if (conditionTableItem.JudgmentFormatType == DalleTro.Files.ConditionTableJudgmentFormatTypes.Value)
            {
                //判定値1が数値か・最大値より大きくないか
                double value1;
                // double.TryParse without a format provider reads the number using the current
                // culture.
                if (!double.TryParse(inputValue, out value1))
                {
                    PropertyDescriptor propertyDescriptor
                        = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue1), false);
                    string parameter = GetParameterName(propertyDescriptor);
                    string message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputNumericError, parameter);
                    throw new System.InvalidOperationException(message);
                }

                //判定値1が判定値2より大きくないか
                if (conditionTableItem.IsUseValue2)
                {
                    // The cross-check runs only if the stored second value also parses. An
                    // unparsable JudgmentValue2 is left to its own check.
                    double value2;
                    if (double.TryParse(conditionTableItem.JudgmentValue2, out value2))
                    {
                        // For example, an input of 10 against a stored value2 of 5 fails, and the
                        // message quotes 5 as the limit.
                        if (!CheckInputConditionTableValue1AndValue2(value1, value2))
                        {
                            PropertyDescriptor propertyDescriptor1
                                = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue1), false);
                            string parameter1 = GetParameterName(propertyDescriptor1);
                            PropertyDescriptor propertyDescriptor2
                                = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue2), false);
                            string parameter2 = GetParameterName(propertyDescriptor2);
                            string message = string.Format(CultureInfo.InvariantCulture,
                                DalleTro.Language.ErrorMessage.ConditionTableJudgmentValue1OverJudgmentValue2Error, parameter1, parameter2, value2);
                            throw new System.InvalidOperationException(message);
                        }
                    }
                }
            }
        }

        //入力値チェック
        public static void CheckInputConditionTableValue2(string inputValue, LayoutConditionTableItem conditionTableItem)
        {
            // When the second value is not in use, any text is accepted, including text over the
            // byte limit.
            if (!conditionTableItem.IsUseValue2) { return; }

            System.Text.Encoding encoding = conditionTableItem.PrinterInfo?.Encoding ?? System.Text.Encoding.Default;
            // Uses the same byte count and encoding fallback as the first judgment value.
            if (encoding.GetByteCount(inputValue) > conditionTableItem.LengthMax)
            {
                PropertyDescriptor propertyDescriptor
                    = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue2), false);
                string parameter = GetParameterName(propertyDescriptor);
                string message = string.Format(CultureInfo.InvariantCulture,
                    DalleTro.Language.ErrorMessage.ConditionTableJudgmentValueOverLength, parameter, conditionTableItem.LengthMax);
                throw new System.InvalidOperationException(message);
            }

            // As with the first value, only the Value format type is checked numerically.
            if (conditionTableItem.JudgmentFormatType == DalleTro.Files.ConditionTableJudgmentFormatTypes.Value)
            {
                //判定値が数値か・最大値より大きくないか
                double value2;
                // A non-numeric second value is rejected before any comparison.
                if (!double.TryParse(inputValue, out value2))
                {
                    PropertyDescriptor propertyDescriptor
                        = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue2), false);
                    string parameter = GetParameterName(propertyDescriptor);
                    string message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputNumericError, parameter);
                    throw new System.InvalidOperationException(message);
                }

                //判定値1が判定値2より大きくないか
                double value1;
                // The input is compared with the stored JudgmentValue1 only when that value
                // parses. For example, a stored 10 with an input of 5 fails, and the message
                // quotes 10.
                if (double.TryParse(conditionTableItem.JudgmentValue1, out value1))
                {
                    // The same helper is called with the arguments in the same order, so editing
                    // either value enforces value1 <= value2.
                    if (!CheckInputConditionTableValue1AndValue2(value1, value2))
                    {
                        PropertyDescriptor propertyDescriptor2
                            = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue2), false);
                        string parameter2 = GetParameterName(propertyDescriptor2);
                        PropertyDescriptor propertyDescriptor1
                            = TypeDescriptorUtility.GetProperty(conditionTableItem, nameof(conditionTableItem.JudgmentValue1), false);
                        string parameter1 = GetParameterName(propertyDescriptor1);
                        string message = string.Format(CultureInfo.InvariantCulture,
                            DalleTro.Language.ErrorMessage.ConditionTableJudgmentValue2LowerJudgmentValue1Error, parameter2, parameter1, value1);
                        throw new System.InvalidOperationException(message);
                    }
                }
            }
        }

        //判定値1と判定値2のクロスチェック
        private static bool CheckInputConditionTableValue1AndValue2(double value1, double value2)
        {
            // Equal values pass, so 5 and 5 are a valid pair.
            return value1 <= value2;
        }

        //入力値チェック
        public static void CheckInputPresetTableDefinitionName(string inputValue, PresetTableDefinition presetTableDefinition
            , PropertyDescriptor propertyDescriptor)
        {
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputPresetTableDefinitionName(inputValue, presetTableDefinition, parameterName);
        }

        //入力値チェック
        public static void CheckInputPresetTableDefinitionName(string inputValue, PresetTableDefinition presetTableDefinition
            , string parameterName)
        {
            // Like the judgment values, the name is measured in bytes of the printer's encoding,
            // with Encoding.Default as the fallback.
            System.Text.Encoding encoding = presetTableDefinition.PrinterInfo?.Encoding ?? System.Text.Encoding.Default;
            // Without input device info the upper bound becomes int.MaxValue, so only the empty,
            // leading-space and name-clash rules remain.
            int maxLength
                = presetTableDefinition.InputDeviceInfo?.PresetTableInfo.ItemNameLengthMax
                ?? int.MaxValue;

            int length = encoding.GetByteCount(inputValue);
            // Zero bytes means an empty string, and an empty name is rejected before the length
            // and content checks.
            if (length <= 0)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputDataEmptyError, parameter);
                throw new System.ArgumentException(message);
            }

            // For example, with ItemNameLengthMax 8 a name that encodes to 9 bytes is rejected,
            // even if it has fewer characters.
            if (length > maxLength)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputValueExceedMaximumDigitsError, parameter, maxLength);
                throw new System.ArgumentException(message);
            }

            // Only a leading U+0020 space is rejected. Trailing spaces and other whitespace pass
            // this test.
            if (inputValue.StartsWith(" ", StringComparison.Ordinal))
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputNameStartWithSpaceError, parameter);
                throw new System.ArgumentException(message);
            }

            // Name clashes can only be found within a parent table, so a definition not yet
            // attached skips both loops.
            PresetTable presetTable = presetTableDefinition.Parent;
            if(presetTable is not null)
            {
                // System definitions are matched on DisplayName with an exact, case-sensitive
                // comparison, so their shown names cannot be reused.
                foreach (PresetTableDefinition definition in presetTable.SystemDefinitions)
                {
                    if (definition.DisplayName == inputValue)
                    {
                        string parameter = parameterName.TrimStart(' ');
                        string message = string.Format(CultureInfo.InvariantCulture,
                                DalleTro.Language.ErrorMessage.InputReservedNameError, parameter, inputValue);
                        throw new System.ArgumentException(message);
                    }
                }

                // User definitions are matched on Name. The definition being edited is skipped by
                // reference, so re-entering its own name passes.
                foreach (PresetTableDefinition definition in presetTable.UserDefinitions)
                {
                    if ((definition != presetTableDefinition) && (definition.Name == inputValue))
                    {
                        string parameter = parameterName.TrimStart(' ');
                        string message = string.Format(CultureInfo.InvariantCulture,
                                    DalleTro.Language.ErrorMessage.DuplicateError, parameter);
                        throw new System.ArgumentException(message);
                    }
                }
            }
        }

        //入力値チェック
        public static void CheckInputPresetTableDefinitionLength(int inputValue, PresetTableDefinition presetTableDefinition
            , PropertyDescriptor propertyDescriptor)
        {
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputPresetTableDefinitionLength(inputValue, presetTableDefinition, parameterName);
        }

        //入力値チェック
        public static void CheckInputPresetTableDefinitionLength(int inputValue, PresetTableDefinition presetTableDefinition
            , string parameterName)
        {
            // Both bounds come from the definition and are inclusive.
            int min = presetTableDefinition.LengthMin;
            int max = presetTableDefinition.LengthMax;

            if (inputValue < min || inputValue > max)
            {
                string message;
                string parameter = parameterName.TrimStart(' ');
                // Equal bounds produce the single-value message, as in the other range checks.
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputRangeError, parameter, min, max);
                }
                throw new System.ArgumentException(message);
            }
        }

        //入力値チェック
        public static void CheckDuplicationPresetTableDefinitionGrantAttribute(DalleTro.Files.GrantAttributeTypes inputValue, PresetTableDefinition presetTableDefinition)
        {
            // None is exempt, so any number of definitions may leave the attribute unset.
            // Duplicates are only checked when the definition has a parent table.
            if (presetTableDefinition.Parent is PresetTable presetTable
                && inputValue != DalleTro.Files.GrantAttributeTypes.None)
            {
                // Any other user definition with the same attribute blocks the value, and the
                // first match throws.
                foreach (PresetTableDefinition definition in presetTable.UserDefinitions)
                {
                    if ((definition != presetTableDefinition) && (definition.GrantAttribute == inputValue))
                    {
                        // The attribute is turned into text by the type's registered
                        // TypeDescriptor converter, so the message shows that text rather than a
                        // number.
                        TypeConverter converter = TypeDescriptor.GetConverter(typeof(DalleTro.Files.GrantAttributeTypes));
                        string attribute = converter.ConvertToString(inputValue);
                        string message = string.Format(CultureInfo.InvariantCulture,
                                    DalleTro.Language.ErrorMessage.GrantAttributeDuplicationError, attribute);
                        throw new System.ArgumentException(message);
                    }
                }
            }
        }

        //テーブル値入力チェック
        //プリセットテーブル以外をここ経由で再利用しているので、判定を分岐させる
        public static void CheckInputTableValue(string inputValue, int tableNo, DalleTro.PrinterInfos.PrinterInfo printerInfo, DalleTro.PrinterInfos.InputDeviceInfo inputDeviceInfo
            , string parameterName)
        {
            // Falls back to Encoding.Default when the printer has no encoding, matching the other
            // byte-length checks.
            Encoding enc = printerInfo.Encoding;
            if (enc == null) { enc = System.Text.Encoding.Default; }

            // The byte limit depends on the table number and comes from the device's table info.
            int length_max = inputDeviceInfo.TableInfo.GetLengthMax(tableNo);
            // The byte length is computed once and used by both the stop-position digit checks and
            // the general limit at the end.
            int length = enc.GetByteCount(inputValue);
            const int table_no_sagyokaishi = 95; //作業位置開始座標のテーブル番号
            const int table_no_teishi = 97; //停止位置のテーブル番号

            // An empty value skips the numeric check and reaches only the final length check,
            // which 0 bytes always passes.
            if(tableNo == table_no_sagyokaishi && !string.IsNullOrEmpty(inputValue))
            {
                //作業位置開始座標の範囲チェック
                double wrkValue;//作業位置開始座標確認
                // A non-numeric value is rejected before its range is tested.
                if (!double.TryParse(inputValue, out wrkValue))
                {
                    throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture,
                            DalleTro.Language.ErrorMessage.InputNumericError, parameterName.TrimStart(' ')));
                }
                // The bounds come from the printer's container-master pasting-position settings
                // and are inclusive.
                double wrkMax = (double)printerInfo.OperationInfo.ContainerMasters.PastingPosition.PastingPositionMax;
                double wrkMin = (double)printerInfo.OperationInfo.ContainerMasters.PastingPosition.PastingPositionMin;
                // For example, with bounds 0 and 100, the value 100 passes and 100.5 is rejected.
                if (wrkValue > wrkMax || wrkValue < wrkMin)
                {
                    string parameter = parameterName.TrimStart(' ');
                    string message = string.Format(CultureInfo.InvariantCulture,
                            DalleTro.Language.ErrorMessage.InputRangeError, parameter, wrkMin, wrkMax);
                    throw new System.ArgumentException(message);
                }
            }

            // Like the previous table, an empty value skips these checks.
            if (tableNo == table_no_teishi && !string.IsNullOrEmpty(inputValue))
            {
                //停止位置の範囲チェックと桁数チェック
                double wrkValue;//停止位置の値
                if (!double.TryParse(inputValue, out wrkValue))
                {
                    throw new System.ArgumentException(string.Format(CultureInfo.InvariantCulture,
                            DalleTro.Language.ErrorMessage.InputNumericError, parameterName.TrimStart(' ')));
                }
                // The bounds come from the container-master stop-position settings and are
                // inclusive.
                double wrkMax = (double)printerInfo.OperationInfo.ContainerMasters.StopPosition.StopPositionMax;
                double wrkMin = (double)printerInfo.OperationInfo.ContainerMasters.StopPosition.StopPositionMin;
                if (wrkValue > wrkMax || wrkValue < wrkMin)
                {
                    string parameter = parameterName.TrimStart(' ');
                    string message = string.Format(CultureInfo.InvariantCulture,
                            DalleTro.Language.ErrorMessage.InputRangeError, parameter, wrkMin, wrkMax);
                    throw new System.ArgumentException(message);
                }
                // Non-negative values get one byte less than length_max. With length_max 6,
                // "-12.34" (6 bytes) passes but "123.45" (6 bytes) is rejected.
                if(wrkValue >= 0)
                {
                    //符号(-)が無い分、1文字少なくする
                    if(length > length_max - 1)
                    {
                        // Both digit-count failures for this table use the InvalidDecimalPlace
                        // message instead of the general maximum-digits message.
                        string parameter = parameterName.TrimStart(' ');
                        string message = string.Format(CultureInfo.InvariantCulture,
                                DalleTro.Language.ErrorMessage.InvalidDecimalPlace, parameter, 2);
                        throw new System.ArgumentException(message);
                    }
                }
                else
                {
                    if(length > length_max)
                    {
                        string parameter = parameterName.TrimStart(' ');
                        string message = string.Format(CultureInfo.InvariantCulture,
                                DalleTro.Language.ErrorMessage.InvalidDecimalPlace, parameter, 2);
                        throw new System.ArgumentException(message);
                    }
                }
            }

            // For non-empty stop-position values the limit has already been enforced above. This
            // test covers every other table and empty values.
            if (length > length_max)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                        DalleTro.Language.ErrorMessage.InputValueExceedMaximumDigitsError, parameter, length_max);
                throw new System.ArgumentException(message);
            }
        }

        //入力値チェック
        public static void CheckInputEmulator(string inputValue, LayoutItem item, PropertyDescriptor propertyDescriptor, bool testPrint)
        {
            // Forwards with the property's display name and passes testPrint through unchanged.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputEmulator(inputValue, item, parameterName, testPrint);
        }
    }
}
