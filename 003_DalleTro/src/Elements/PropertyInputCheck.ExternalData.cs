/*
 * Validates numeric entries in the external-data settings. Each method treats a null or empty
 * string as valid. Otherwise it parses the string as an invariant-culture integer and checks that
 * it lies in an inclusive range, throwing ArgumentException with a formatted ErrorMessage text
 * when it does not. The lower bound is usually 1. The upper bound comes from the input device's
 * function or format info, from properties of the layout item, or from a preset table definition.
 * Text that fails to parse, or parses to a value too large for an int, is reported with the same
 * range message, so callers only need to catch ArgumentException. The methods share no state and
 * may be called in any order.
 */
using System;
using System.Globalization;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{

    public partial class PropertyInputCheck
    {
        /// <summary>
        /// 外段データ検索名の入力値が範囲であるかチェックする
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="inputDeviceInfo">入力機器情報</param>
        /// <param name="itemName">アイテム名</param>
        /// <param name="parameterName">パラメータ名</param>
        public static void CheckInputExternalDataSearchNameLength(string inputValue, InputDeviceInfo inputDeviceInfo, string itemName, string parameterName)
        {
            //最小値
            const int MINIMUM_VALUE = 1;
            //最大値
            int maximumValue = inputDeviceInfo.FunctionInfo.SearchNameLengthMax;
            // The try block only catches parse failures: an ArgumentException thrown inside it is
            // not a FormatException or OverflowException, so it passes straight out to the caller.
            try
            {
                //入力値なしは無条件にOK
                if (!string.IsNullOrEmpty(inputValue))
                {
                    //入力値取得
                    int value = int.Parse(inputValue, CultureInfo.InvariantCulture);
                    //範囲チェック
                    if (value < MINIMUM_VALUE || value > maximumValue)
                    {
                        //入力値異常
                        string parameter = parameterName.TrimStart(' ');
                        // The message is filled with the item name, the trimmed parameter name and
                        // the bounds, in that order. For example, with SearchNameLengthMax 10, the
                        // input "0" or "11" gets here with bounds 1 and 10.
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                        throw new ArgumentException(message);
                    }
                }
            }
            catch (FormatException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // This is reached for text such as "abc", or a whitespace-only string, which is
                // not empty and so still goes through int.Parse.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                throw new ArgumentException(message);
            }
            catch (OverflowException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // This is reached for digit strings outside the int range, such as "99999999999".
                // The user still gets the range message rather than an overflow error.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 外段データ区分の入力値が範囲であるかチェックする
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="inputDeviceInfo">入力機器情報</param>
        /// <param name="itemName">アイテム名</param>
        /// <param name="parameterName">パラメータ名</param>
        public static void CheckInputExternalDataCategoryLength(string inputValue, InputDeviceInfo inputDeviceInfo, string itemName, string parameterName)
        {
            //最小値
            const int MINIMUM_VALUE = 1;
            //最大値
            int maximumValue = inputDeviceInfo.FormatInfo.FormatNameLengthMax;
            // The flow matches the search-name check, but the upper bound here is
            // FormatNameLengthMax from the device's format info.
            try
            {
                //入力値なしは無条件にOK
                if (!string.IsNullOrEmpty(inputValue))
                {
                    //入力値取得
                    int value = int.Parse(inputValue, CultureInfo.InvariantCulture);
                    //範囲チェック
                    if (value < MINIMUM_VALUE || value > maximumValue)
                    {
                        //入力値異常
                        string parameter = parameterName.TrimStart(' ');
                        // Leading spaces are trimmed from the parameter name, so an indented
                        // display label prints without its indent.
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                        throw new ArgumentException(message);
                    }
                }
            }
            catch (FormatException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // Unparseable input reports the same bounds as an out-of-range value does.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                throw new ArgumentException(message);
            }
            catch (OverflowException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // Overflowing input is reported the same way as the cases above.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 外段データフィールドの入力値が範囲であるかチェックする
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="item">レイアウトアイテム（各アイテムの長さを取得するため）</param>
        /// <param name="itemName">アイテム名</param>
        /// <param name="parameterName">パラメータ名</param>
        public static void CheckInputExternalDataFieldLength(string inputValue, LayoutItem item, string itemName, string parameterName)
        {
            //アイテムごとに入力値の範囲を決める
            int minimumValue;
            // Both bounds are assigned on every branch below, which the compiler requires before
            // the parse block reads them.
            int maximumValue;
            // For a date-time item, the limit is the number of digits in AddValueMax, not the
            // value itself. For example, an AddValueMax of 365 gives "365", so the maximum is 3:
            // "3" passes and "4" fails.
            if (item is LayoutItemDateTime)
            {
                //最小値
                minimumValue = 1;
                //最大値
                int addValueMax = ((LayoutItemDateTime)item).AddValueMax;
                //加算最大値の桁を求める
                string addValueMaxString = addValueMax.ToString(CultureInfo.InvariantCulture);
                // The digit count comes from the invariant-culture string, so a negative
                // AddValueMax would also count its minus sign.
                maximumValue = addValueMaxString.Length;
            }
            else if (item is LayoutItemField)
            {
                // Fields are tested in this order: the variable-length check comes first. A
                // variable-length barcode therefore uses LengthMax and ignores FixedInputLength.
                LayoutItemField itemField = (LayoutItemField)item;

                // With a variable length, the accepted range is 1 to LengthMax, inclusive.
                if (itemField.VariableLength == true)
                {
                    //設定可能長最大値が指定されている場合
                    minimumValue = 1;                   //最小値は 1
                    maximumValue = itemField.LengthMax; //最大値
                }
                else if ((itemField is LayoutItemBarcode) && ((LayoutItemBarcode)itemField).FixedInputLength > 0)
                {
                    //バーコードで入力専用桁数が指定されている場合
                    minimumValue = ((LayoutItemBarcode)itemField).FixedInputLength; //最小値は 入力専用桁数の固定値
                    // With a fixed input length, the minimum and maximum are equal. For example, a
                    // FixedInputLength of 8 accepts only "8".
                    maximumValue = ((LayoutItemBarcode)itemField).FixedInputLength; //最大値は 入力専用桁数の固定値
                }
                else
                {
                    //それ以外は最大値指定なし（固定項目で入力不可のためでもある）
                    minimumValue = 1;
                    // Every other field is capped at its fixed Length.
                    maximumValue = itemField.Length;
                }
            }
            else if (item is LayoutItemGraphic)
            {
                //最小値
                minimumValue = 1;
                //最大値
                InputDeviceInfo inputDeviceInfo = item.InputDeviceInfo;
                // The graphic limit is read from the item's own InputDeviceInfo, not from a device
                // passed in by the caller.
                int graphicEntryMax = inputDeviceInfo.FunctionInfo.GraphicEntryMax;
                //グラフィック登録最大値の桁を求める
                string graphicEntryMaxString = graphicEntryMax.ToString(CultureInfo.InvariantCulture);
                // As with date-time items, the bound is a digit count: a GraphicEntryMax of 200
                // gives a maximum of 3.
                maximumValue = graphicEntryMaxString.Length;
            }
            else
            {
                //ありえない
                minimumValue = 0;
                // A negative maximum sends other item types to the unbounded branch below. With a
                // minimum of 0, any non-negative integer passes there.
                maximumValue = -1;
            }

            //外段データフィールド取得
            try
            {
                //入力値なしは無条件にOK
                if (!string.IsNullOrEmpty(inputValue))
                {
                    //入力値取得
                    int value = int.Parse(inputValue, CultureInfo.InvariantCulture);
                    //範囲チェック
                    if (maximumValue < 0)
                    {
                        //最大値は無限大
                        if (value < minimumValue)
                        {
                            //入力値異常
                            string parameter = parameterName.TrimStart(' ');
                            // When there is no upper bound, only the lower bound is reported,
                            // using the InputUnderX message with the parameter name and the
                            // minimum.
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderX, parameter, minimumValue);
                            // For other item types, this is only reached for negative input,
                            // because the minimum there is 0.
                            throw new ArgumentException(message);
                        }
                    }
                    else if (value < minimumValue || value > maximumValue)
                    {
                        //入力値異常
                        string parameter = parameterName.TrimStart(' ');
                        // A bounded range is reported with the item name and both limits, so the
                        // user sees the allowed range.
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, minimumValue, maximumValue);
                        // This throw leaves the method directly, because the catch clauses below
                        // handle only parse exceptions.
                        throw new ArgumentException(message);
                    }
                }
            }
            catch (FormatException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // Parse failures reuse the bounds worked out above. For other item types this
                // includes the -1 maximum.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, minimumValue, maximumValue);
                throw new ArgumentException(message);
            }
            catch (OverflowException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // Overflow is reported the same way as a format failure.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, minimumValue, maximumValue);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 外段データフィールドの入力値が範囲であるかチェックする
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="presetTableDefinition">プリセット項目</param>
        /// <param name="itemName">アイテム名</param>
        /// <param name="parameterName">パラメータ名</param>
        public static void CheckInputExternalDataFieldLength(string inputValue, PresetTableDefinition presetTableDefinition, string itemName, string parameterName)
        {
            //長さは可変のみ
            const int MINIMUM_VALUE = 1;
            //長さを取得
            int maximumValue = presetTableDefinition.Length;

            //外段データフィールド取得
            try
            {
                //入力値なしは無条件にOK
                if (!string.IsNullOrEmpty(inputValue))
                {
                    //入力値取得
                    int value = int.Parse(inputValue, CultureInfo.InvariantCulture);
                    //範囲チェック
                    if (maximumValue < 0)
                    {
                        //最大値は無限大
                        if (value < MINIMUM_VALUE)
                        {
                            //入力値異常
                            string parameter = parameterName.TrimStart(' ');
                            // The preset overload mirrors the layout-item overload, but its
                            // minimum is always 1. A negative Length removes the upper limit, so
                            // for Length -1, "0" fails here and "500" passes.
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderX, parameter, MINIMUM_VALUE);
                            // The raised exception carries only the InputUnderX text. No item name
                            // is included.
                            throw new ArgumentException(message);
                        }
                    }
                    else if (value < MINIMUM_VALUE || value > maximumValue)
                    {
                        //入力値異常
                        string parameter = parameterName.TrimStart(' ');
                        // With a non-negative Length, for example 20, the accepted range is 1 to
                        // 20 inclusive.
                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                        // This is raised inside the try block, but the catch clauses below do not
                        // intercept it.
                        throw new ArgumentException(message);
                    }
                }
            }
            catch (FormatException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // Text that is not a number is reported with the preset's bounds.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                throw new ArgumentException(message);
            }
            catch (OverflowException)
            {
                //入力値異常
                string parameter = parameterName.TrimStart(' ');
                // An overflowing value is reported the same way.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputExternalDataScopeError, itemName, parameter, MINIMUM_VALUE, maximumValue);
                throw new ArgumentException(message);
            }
        }
    }
}
