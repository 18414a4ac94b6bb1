/*
 * Validates values entered for layout item properties before they are used: character and
 * line-feed pitch, join settings, text line counts and barcode dimensions. A value that breaks its
 * rule causes an ArgumentException with a message built from ErrorMessage, and a valid value
 * returns silently. Most checks come as a pair. The overload taking a PropertyDescriptor resolves
 * a display name through GetParameterName and forwards to the overload that takes that name as a
 * string. Limits are read from the field, its printer info or its input device info at call time.
 * Pitch and bar height limits stay in dots for the comparison and are converted only to word the
 * message.
 */
using System;
using System.ComponentModel;
using System.Globalization;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    /// <summary>
    /// プロパティへの入力ﾁｪｯｸを行うクラスです。
    /// </summary>
    public partial class PropertyInputCheck
    {
        /// <summary>
        /// 文字ﾋﾟｯﾁﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="measureType">栞設定単位</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputCharPitch(int inputValue, LayoutItemField field, MeasureTypes measureType,
            string parameterName)
        {
            // The bounds and the input are both in dots. measureType only affects how the bounds
            // are shown in the message, so an in-range value passes whichever unit the user works
            // in.
            int min = field.CharPitchDotMin;
            int max = field.CharPitchDotMax;
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                // Leading spaces are removed from the name before it goes into the message; the
                // rest of the name is kept as given.
                parameter = parameterName.TrimStart(' ');
                // Both bounds are converted into the caller's unit, and the choice between
                // messages is made on the converted values. Two distinct dot bounds that convert
                // to the same number therefore produce the single-value message, not a range whose
                // ends are equal.
                decimal decimalMin = field.ConvertMeasureTypeFromDot(min, measureType);
                decimal decimalMax = field.ConvertMeasureTypeFromDot(max, measureType);
                if (decimalMin == decimalMax)
                {
                    // With min and max both 24 dots, for example, only one value is allowed, and
                    // the message names that value instead of a range.
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, decimalMin);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                        decimalMin, decimalMax);
                }
                // The check only reports. On success the method returns nothing, and the caller
                // decides whether to store the input.
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 文字ﾋﾟｯﾁ(pt)ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputCharPitchPt(int inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // GetParameterName turns the descriptor into the name used in messages; the string
            // overload performs the actual comparison.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputCharPitchPt(inputValue, field, parameterName);
        }

        /// <summary>
        /// 文字ﾋﾟｯﾁ(pt)ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputCharPitchPt(int inputValue, LayoutItemField field, string parameterName)
        {
            // Uses the same dot limits as CheckInputCharPitch. Only the message differs: it shows
            // points taken from the printer's basic info instead of a measure-type conversion.
            int min = field.CharPitchDotMin;
            int max = field.CharPitchDotMax;
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // Printer info is looked up only after the value is found out of range. A field
                // without printer info therefore still accepts a valid value; the printer info
                // matters only for building a message in points.
                PrinterInfo printerInfo = field.PrinterInfo;
                if (printerInfo == null)
                {
                    // Without printer info there is no dot-to-point conversion, so the failure is
                    // reported as an InvalidOperationException about the missing printer rather
                    // than as a range error.
                    throw new InvalidOperationException(ErrorMessage.PrinterInfoDoesntExist);
                }
                PrinterBasicInfo infoBasic = printerInfo.BasicInfo;
                // Each bound is converted to points and rounded to one decimal, with midpoints
                // rounded away from zero (2.25 pt becomes 2.3 pt). The result is cast to decimal
                // for formatting.
                decimal decimalMin = (decimal)Math.Round(infoBasic.DotToPt(min), 1, MidpointRounding.AwayFromZero);
                decimal decimalMax = (decimal)Math.Round(infoBasic.DotToPt(max), 1, MidpointRounding.AwayFromZero);
                // Rounding can collapse two nearby dot bounds into the same one-decimal point
                // value; in that case the single-value message is used.
                if (decimalMin == decimalMax)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, decimalMin);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                        decimalMin, decimalMax);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 行送りﾋﾟｯﾁﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="measureType">栞設定単位</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputLineFeedPitch(int inputValue, LayoutItemField field, MeasureTypes measureType,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates; the measure type is passed through
            // unchanged.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputLineFeedPitch(inputValue, field, measureType, parameterName);
        }

        /// <summary>
        /// 行送りﾋﾟｯﾁﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="measureType">栞設定単位</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputLineFeedPitch(int inputValue, LayoutItemField field, MeasureTypes measureType,
            string parameterName)
        {
            int min;
            int max;
            // Only text and barcode items supply line-feed pitch limits. Each type is tested in
            // turn and cast so its own pair of dot bounds can be read.
            if (field is LayoutItemText)
            {
                LayoutItemText text = (LayoutItemText)field;
                min = text.LineFeedPitchDotMin;
                max = text.LineFeedPitchDotMax;
            }
            else if (field is LayoutItemBarcode)
            {
                LayoutItemBarcode bar = (LayoutItemBarcode)field;
                min = bar.LineFeedPitchDotMin;
                max = bar.LineFeedPitchDotMax;
            }
            else
            {
                // For any other field type both bounds are set to the input itself, so the range
                // test below cannot fail and the value is accepted.
                min = inputValue;
                max = inputValue;
            }
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // As with character pitch, conversion to the caller's unit happens only while
                // building the message.
                decimal decimalMin = field.ConvertMeasureTypeFromDot(min, measureType);
                decimal decimalMax = field.ConvertMeasureTypeFromDot(max, measureType);
                if (decimalMin == decimalMax)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, decimalMin);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                        decimalMin, decimalMax);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 行送りﾋﾟｯﾁ(pt)ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputLineFeedPitchPt(int inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the point-based line-feed check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputLineFeedPitchPt(inputValue, field, parameterName);
        }

        /// <summary>
        /// 行送りﾋﾟｯﾁ(pt)ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputLineFeedPitchPt(int inputValue, LayoutItemField field, string parameterName)
        {
            int min;
            int max;
            // Bounds are chosen as in the measure-type version: text and barcode items supply
            // limits, and any other field accepts every value.
            if (field is LayoutItemText)
            {
                LayoutItemText text = (LayoutItemText)field;
                min = text.LineFeedPitchDotMin;
                max = text.LineFeedPitchDotMax;
            }
            else if (field is LayoutItemBarcode)
            {
                LayoutItemBarcode bar = (LayoutItemBarcode)field;
                min = bar.LineFeedPitchDotMin;
                max = bar.LineFeedPitchDotMax;
            }
            else
            {
                min = inputValue;
                max = inputValue;
            }
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // Printer info is needed only to express the failing bounds in points.
                PrinterInfo printerInfo = field.PrinterInfo;
                if (printerInfo == null)
                {
                    // Here a missing printer info surfaces as an ArgumentException carrying the
                    // printer-missing message.
                    throw new ArgumentException(ErrorMessage.PrinterInfoDoesntExist);
                }
                PrinterBasicInfo printerBasicInfo = printerInfo.BasicInfo;
                // Uses the same one-decimal, away-from-zero rounding of the converted bounds as
                // CheckInputCharPitchPt, so both point-based pitch checks present their limits
                // alike.
                decimal decimalMin = (decimal)Math.Round(printerBasicInfo.DotToPt(min), 1, MidpointRounding.AwayFromZero);
                decimal decimalMax = (decimal)Math.Round(printerBasicInfo.DotToPt(max), 1, MidpointRounding.AwayFromZero);
                if (decimalMin == decimalMax)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, decimalMin);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                        decimalMin, decimalMax);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 結合入力ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinEnabled(int index, bool inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates; index selects which join slot is being
            // edited.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinEnabled(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合入力ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinEnabled(int index, bool inputValue, LayoutItemField field,
            string parameterName)
        {
            // Turning a join off is always accepted; only turning it on is checked.
            if (inputValue)
            {
                // A join whose maximum copy length at this index is zero or less cannot be
                // enabled. Any positive maximum lets it be switched on.
                int maxCount = field.GetJoinFieldCopyLengthMax(index);
                if (maxCount <= 0)
                {
                    throw new ArgumentException(ErrorMessage.InputJoinEnabledError);
                }
            }
        }

        /// <summary>
        /// 結合型式ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinType(int index, JoinTypes inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinType(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合型式ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinType(int index, JoinTypes inputValue, LayoutItemField field,
            string parameterName)
        {
            // Only the ExChar join type carries a requirement; every other join type passes
            // without a lookup.
            if (inputValue == JoinTypes.ExChar)
            {
                int maxCount = field.GetJoinFieldCopyLengthMax(index);
                // For ExChar the maximum copy length at this index must be at least 2. A maximum
                // of 0 or 1 is rejected, and 2 or more passes.
                if (maxCount < 2)
                {
                    throw new ArgumentException(ErrorMessage.InputJoinExCharError);
                }
            }
        }

        /// <summary>
        /// 結合名称ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinName(int index, string inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinName(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合名称ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinName(int index, string inputValue, LayoutItemField field,
            string parameterName)
        {
            // The name's length limit comes from the input device's format info. With no device
            // info the limit is int.MaxValue, which leaves only the empty, leading-space and
            // duplicate rules in effect.
            int maxLength;
            InputDeviceInfo inputDeviceInfo = field.InputDeviceInfo;
            if (inputDeviceInfo == null)
            {
                maxLength = int.MaxValue;
            }
            else
            {
                maxLength = inputDeviceInfo.FormatInfo.FieldNameLengthMax;
            }
            // Length is counted in bytes of the field's encoding, not in characters. In an
            // encoding where each character takes two bytes, a 10-character name counts as 20. A
            // null name makes GetByteCount throw ArgumentNullException before any rule here
            // applies.
            int length = field.Encoding.GetByteCount(inputValue);
            // An empty name yields zero bytes and gets the empty-input message. This is tested
            // before the length limit, so an empty name never reports a length error.
            if (length <= 0)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputDataEmptyError,
                    parameter);
                throw new ArgumentException(message);
            }
            if (length > maxLength)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError, parameter, maxLength);
                throw new ArgumentException(message);
            }

            // The leading-space test uses an ordinal comparison, so only the plain space character
            // is caught. Trailing spaces and other leading whitespace are not tested here.
            if (inputValue.StartsWith(" ", StringComparison.Ordinal))
            {
                string parameter = parameterName.TrimStart(' ');
                string message =
                    string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNameStartWithSpaceError, parameter);
                throw new ArgumentException(message);
            }

            // The loop is bounded by field.Join.Length and indexes JoinEnabled and JoinName with
            // the same counter, so those arrays must be at least as long as Join.
            int joinCount = field.Join.Length;
            bool[] joinEnabled = field.JoinEnabled;
            string[] joinName = field.JoinName;
            for (int i = 0; i < joinCount; i++)
            {
                // The slot being edited is skipped so a join may keep its own name, and disabled
                // joins are ignored, so a name may match a disabled slot. The string comparison is
                // exact and case-sensitive.
                if (i != index && joinEnabled[i] && joinName[i] == inputValue)
                {
                    string parameter = parameterName.TrimStart(' ');
                    string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.DuplicateError,
                        parameter);
                    throw new ArgumentException(message);
                }
            }
        }

        /// <summary>
        /// 結合ﾃｷｽﾄﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="join">結合ﾃﾞｰﾀ</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinText(int index, string inputValue, LayoutItemField field,
            LayoutFileItemJoin join, PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and forwards the join data unchanged.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinText(index, inputValue, field, join, parameterName);
        }

        /// <summary>
        /// 結合ﾃｷｽﾄﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="join">結合ﾃﾞｰﾀ</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinText(int index, string inputValue, LayoutItemField field,
            LayoutFileItemJoin join, string parameterName)
        {
            // The shared binary-data check runs on the text first, so its failure is reported
            // before any length limit is looked at.
            CheckInputBinaryData(inputValue, field, parameterName);
            bool wizard;
            // The wizard flag is read only from barcode items; any other field type is treated as
            // non-wizard and skips the extra limit below.
            wizard = field is LayoutItemBarcode && ((LayoutItemBarcode)field).Wizard;
            int length = field.Encoding.GetByteCount(inputValue);
            if (wizard)
            {
                // For wizard barcodes the text may not exceed the join's stored copy length at
                // this index. With a stored length of 8, a 9-byte text fails here even if the
                // computed maximum is larger.
                int byteCountMaxDefault = field.JoinFieldCopyLength[index];
                if (length > byteCountMaxDefault)
                {
                    string parameter = parameterName.TrimStart(' ');
                    string message = string.Format(CultureInfo.InvariantCulture,
                        ErrorMessage.InputValueExceedMaximumDigitsError, parameter, byteCountMaxDefault);
                    throw new ArgumentException(message);
                }
            }
            // Every field, wizard or not, must also fit the maximum copy length for this join.
            // Both limits are compared with the byte count in the field's encoding.
            int maxLength = field.GetJoinFieldCopyLengthMax(index);
            if (length > maxLength)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError, parameter, maxLength);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 結合ﾊﾞｲﾅﾘﾃﾞｰﾀﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="join">結合ﾃﾞｰﾀ</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinBinaryData(int index, byte[] inputValue, LayoutItemField field,
            LayoutFileItemJoin join, PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name; the join data is passed along to the byte-array
            // overload.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinBinaryData(index, inputValue, field, join, parameterName);
        }

        /// <summary>
        /// 結合ﾊﾞｲﾅﾘﾃﾞｰﾀﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="join">結合ﾃﾞｰﾀ</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinBinaryData(int index, byte[] inputValue, LayoutItemField field,
            LayoutFileItemJoin join, string parameterName)
        {
            // The shared binary check runs first. The array length is then compared directly,
            // since the data is already bytes and needs no encoding.
            CheckInputBinaryData(inputValue, field, parameterName);
            int maxLength = field.GetJoinFieldCopyLengthMax(index);
            if (inputValue.Length > maxLength)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture,
                    ErrorMessage.InputValueExceedMaximumDigitsError, parameter, maxLength);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 結合複写開始位置ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinFieldCopyStart(int index, int inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the start-position check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinFieldCopyStart(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合複写開始位置ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinFieldCopyStart(int index, int inputValue, LayoutItemField field,
            string parameterName)
        {
            // The field computes the allowed start range for this join index. The bounds appear in
            // the message as they are, with no unit conversion.
            int min = field.GetJoinFieldCopyStartMin(index);
            int max = field.GetJoinFieldCopyStartMax(index);
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // When min equals max only one start position is allowed, so the message names
                // that value instead of a range.
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 結合複写長ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinFieldCopyLength(int index, int inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the length check that uses only the
            // field's own data.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinFieldCopyLength(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合複写長ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinFieldCopyLength(int index, int inputValue, LayoutItemField field,
            string parameterName)
        {
            // This overload asks the field for the limits by index alone; the overload below also
            // passes editingData into the same limit methods.
            int min = field.GetJoinFieldCopyLengthMin(index);
            int max = field.GetJoinFieldCopyLengthMax(index);
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 結合複写長ﾁｪｯｸを行います。(登録中のﾃﾞｰﾀの項目ﾃﾞｰﾀをもとにﾁｪｯｸを行います)
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="editingData">入力情報(編集情報)</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinFieldCopyLength(int index,
            int inputValue,
            LayoutItemField field,
            LayoutFileItemJoin editingData,
            PropertyDescriptor propertyDescriptor)
        {
            // Like the other length wrapper, but also forwards the editing data to the string
            // overload.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinFieldCopyLength(index, inputValue, field, editingData, parameterName);
        }

        /// <summary>
        /// 結合複写長ﾁｪｯｸを行います。(登録中のﾃﾞｰﾀの項目ﾃﾞｰﾀをもとにﾁｪｯｸを行います)
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="editingData">入力情報(編集情報)</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinFieldCopyLength(int index,
            int inputValue,
            LayoutItemField field,
            LayoutFileItemJoin editingData,
            string parameterName)
        {
            // The editing data is handed to the field's limit methods along with the index. The
            // range test and messages are otherwise identical to the overload without it.
            int min = field.GetJoinFieldCopyLengthMin(index, editingData);
            int max = field.GetJoinFieldCopyLengthMax(index, editingData);
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 結合複写終了位置ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinFieldCopyEnd(int index, int inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinFieldCopyEnd(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合複写終了位置ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinFieldCopyEnd(int index, int inputValue, LayoutItemField field,
            string parameterName)
        {
            // The end position is measured from the join's stored start. With start 5 and a
            // maximum copy length of 10, the last allowed end is 5 + 10 - 1 = 14.
            int joinStart = field.JoinFieldCopyStart[index];
            int joinFieldCopyLengthMax = field.GetJoinFieldCopyLengthMax(index);
            int max = joinStart + joinFieldCopyLengthMax - 1;
            InputDeviceInfo _inputDeviceInfo = field.InputDeviceInfo;
            if (_inputDeviceInfo != null)
            {
                // Device format info can lower that end further: with FieldLengthMax 12 the range
                // shrinks to 5..12. Without device info only the copy length limits it.
                max = Math.Min(max, _inputDeviceInfo.FormatInfo.FieldLengthMax);
            }
            // When the computed end falls below the start there is no valid range; a maximum copy
            // length of 0 gives 5 + 0 - 1 = 4, for example. Then only values below the start are
            // rejected, and any value at or above it passes.
            if (max >= joinStart)
            {
                if (inputValue < joinStart || inputValue > max)
                {
                    string parameter;
                    string message;

                    parameter = parameterName.TrimStart(' ');
                    // A range of one, where start equals max, is reported as the single allowed
                    // value.
                    if (joinStart == max)
                    {
                        message = string.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InputOtherThanSpecifiedValueError, parameter, joinStart);
                    }
                    else
                    {
                        message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                            joinStart, max);
                    }
                    throw new ArgumentException(message);
                }
            }
            else if (inputValue < joinStart)
            {
                string parameter;
                string message;

                parameter = parameterName.TrimStart(' ');
                // This message names only the lower bound, since no upper bound could be formed.
                message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderX, parameter,
                    joinStart);
                throw new ArgumentException(message);
            }

        }

        /// <summary>
        /// 結合複写列番号ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputJoinFieldCopyColumnNumber(int index, string inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates; the column number arrives as text.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputJoinFieldCopyColumnNumber(index, inputValue, field, parameterName);
        }

        /// <summary>
        /// 結合複写列番号ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="index">結合ｲﾝﾃﾞｯｸｽ</param>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputJoinFieldCopyColumnNumber(int index, string inputValue, LayoutItemField field,
            string parameterName)
        {
            // A null value would throw NullReferenceException on Length here, before any message
            // is built.
            if (inputValue.Length == 0)
            {
                // 空文字列は検査なし。
                return;
            }

            // The shared binary-data check runs before parsing, so its message takes precedence
            // over the numeric ones.
            CheckInputBinaryData(inputValue, field, parameterName);

            decimal tmpValue;
            // A culture built from the empty name starts as the invariant culture but is writable.
            // Its decimal separator can therefore be replaced with the one LayoutItemPrice uses,
            // so parsing follows that separator regardless of the user's culture.
            CultureInfo culture = new CultureInfo(string.Empty, true);
            culture.NumberFormat.NumberDecimalSeparator = LayoutItemPrice.DecimalSeparator;
            // Only a leading sign and a decimal point are allowed; whitespace, thousands
            // separators and exponents make parsing fail.
            NumberStyles style = NumberStyles.AllowLeadingSign | NumberStyles.AllowDecimalPoint;
            bool isNumber = decimal.TryParse(inputValue, style, culture, out tmpValue);
            // A value with surrounding whitespace is reported as non-numeric as well, so " 12" and
            // "12 " fail with the same message.
            if (!isNumber || inputValue != inputValue.Trim())
            {
                string parameter = parameterName.TrimStart(' ');
                string message =
                    string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNotNumericError, parameter);
                throw new ArgumentException(message);
            }

            // A negative number gets its own message before the range test, so "-3" reports a
            // negative value rather than a range error. "-0" parses to zero, is not negative, and
            // fails the range test below instead.
            if (tmpValue < 0)
            {
                string parameter = parameterName.TrimStart(' ');
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputNoNegativeValueError,
                    parameter);
                throw new ArgumentException(message);
            }

            // The column number must lie from 1 to 999 inclusive. A fractional value such as one
            // and a half, written with the configured separator, is within range and passes.
            const decimal min = 1;
            const decimal max = 999;
            if (tmpValue < min || tmpValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOtherThanSpecifiedValueError,
                        parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 1行の文字数ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="text">文字項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputCharsPerLine(int inputValue, LayoutItemText text,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the per-line character count check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputCharsPerLine(inputValue, text, parameterName);
        }

        /// <summary>
        /// 1行の文字数ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="text">文字項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputCharsPerLine(int inputValue, LayoutItemText text, string parameterName)
        {
            // Only a lower bound applies and there is no upper limit. With a minimum of 1, zero
            // fails and any positive count passes.
            int min = text.CharsPerLineMin;
            if (inputValue < min)
            {
                string parameter = parameterName.TrimStart(' ');
                // The InputUnder0 message receives the parameter name and the minimum.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnder0, parameter, min);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 下線は罫線ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputRectangleAdjust(decimal inputValue, LayoutItemField field,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the adjustment range check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputRectangleAdjust(inputValue, field, parameterName);
        }

        /// <summary>
        /// 下線は罫線ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="field">項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputRectangleAdjust(decimal inputValue, LayoutItemField field, string parameterName)
        {
            // The adjustment is a decimal compared directly against the field's decimal limits,
            // with no unit conversion; both bounds are inclusive.
            decimal min = field.RectangleAdjustMin;
            decimal max = field.RectangleAdjustMax;
            if (inputValue < min || max < inputValue)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // Unlike the integer checks, this method always uses the range message, even when
                // min and max are equal.
                message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min, max);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 行数ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="text">文字項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputMinimumNumberOfLines(int inputValue, LayoutItemText text,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the line count check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputMinimumNumberOfLines(inputValue, text, parameterName);
        }

        /// <summary>
        /// 行数ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="text">文字項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputMinimumNumberOfLines(int inputValue, LayoutItemText text, string parameterName)
        {
            // The bounds come from the text item's CharsPerLineMin and CharsPerLineMax, and the
            // input must lie between them inclusive.
            int min = text.CharsPerLineMin;
            int max = text.CharsPerLineMax;
            if (inputValue < min || max < inputValue)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                message =
                    string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min, max);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// ﾊﾞｰ幅ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputBarWidth(int inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the bar width check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputBarWidth(inputValue, barcode, parameterName);
        }

        /// <summary>
        /// ﾊﾞｰ幅ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputBarWidth(int inputValue, LayoutItemBarcode barcode, string parameterName)
        {
            int min = barcode.BarWidthMin;
            int max = barcode.BarWidthMax;
            // The full range is enforced only when min does not exceed max. Otherwise only the
            // lower bound is checked: with min 3 and max 2, any width of 3 or more passes.
            if (min <= max)
            {
                if (inputValue < min || inputValue > max)
                {
                    string parameter;
                    string message;
                    parameter = parameterName.TrimStart(' ');
                    if (min == max)
                    {
                        message = string.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                    }
                    else
                    {
                        message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                            min, max);
                    }
                    throw new ArgumentException(message);
                }
            }
            else if (inputValue < min)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // This message names only the minimum, since the maximum is below it and cannot
                // form a range.
                message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderX, parameter, min);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// ﾊﾞｰ高さﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="measureType">栞設定単位</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputBarHeight(int inputValue, LayoutItemBarcode barcode, MeasureTypes measureType,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates; the measure type is used only for the
            // message.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputBarHeight(inputValue, barcode, measureType, parameterName);
        }

        /// <summary>
        /// ﾊﾞｰ高さﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="measureType">栞設定単位</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputBarHeight(int inputValue, LayoutItemBarcode barcode, MeasureTypes measureType,
            string parameterName)
        {
            // Bar height limits are in dots and follow the same rule as bar width: both bounds
            // apply when min is at most max, otherwise only the minimum.
            int min = barcode.BarHeightDotMin;
            int max = barcode.BarHeightDotMax;
            if (min <= max)
            {
                if (inputValue < min || inputValue > max)
                {
                    string parameter;
                    string message;
                    parameter = parameterName.TrimStart(' ');
                    // The bounds are converted with the barcode's ConvertMeasureTypeFromDot, and
                    // the single-value message is chosen when the converted values are equal.
                    decimal decimalMin = barcode.ConvertMeasureTypeFromDot(min, measureType);
                    decimal decimalMax = barcode.ConvertMeasureTypeFromDot(max, measureType);
                    if (decimalMin == decimalMax)
                    {
                        message = string.Format(CultureInfo.InvariantCulture,
                            ErrorMessage.InputOtherThanSpecifiedValueError, parameter, decimalMin);
                    }
                    else
                    {
                        message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter,
                            decimalMin, decimalMax);
                    }
                    throw new ArgumentException(message);
                }
            }
            else if (inputValue < min)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // Only the minimum is converted here, since it is the only bound shown.
                decimal decimalMin = barcode.ConvertMeasureTypeFromDot(min, measureType);
                message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderX, parameter, decimalMin);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 印字開始位置ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputBarcodeInputStart(int inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the print start check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputBarcodeInputStart(inputValue, barcode, parameterName);
        }

        /// <summary>
        /// 印字開始位置ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputBarcodeInputStart(int inputValue, LayoutItemBarcode barcode, string parameterName)
        {
            // The start position is 1-based and may not exceed the barcode's Length, so with
            // Length 10 the valid starts are 1 to 10. If Length is 0 or less the range is empty
            // and every value is rejected with the range message.
            const int min = 1;
            int max = barcode.Length;
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 印字桁数ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputBarcodeInputLength(int inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the print length check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputBarcodeInputLength(inputValue, barcode, parameterName);
        }

        /// <summary>
        /// 印字桁数ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputBarcodeInputLength(int inputValue, LayoutItemBarcode barcode,
            string parameterName)
        {
            const int min = 1;
            // The length is limited to the positions left after the current InputStart: with
            // Length 10 and InputStart 3, the maximum is 10 - 3 + 1 = 8. The result therefore
            // depends on InputStart already holding its intended value.
            int max = barcode.Length - barcode.InputStart + 1;
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 開始文字ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputStartChar(string inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the start character check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputStartChar(inputValue, barcode, parameterName);
        }

        /// <summary>
        /// 開始文字ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputStartChar(string inputValue, LayoutItemBarcode barcode, string parameterName)
        {
            bool valid;
            // With no printer barcode info, only a null or empty start character is accepted;
            // otherwise the barcode info decides validity through IsValidStartChar.
            PrinterBarcodeInfo printerBarcodeInfo = barcode.BarcodeInfo;
            if (printerBarcodeInfo == null)
            {
                valid = string.IsNullOrEmpty(inputValue);
            }
            else
            {
                valid = printerBarcodeInfo.IsValidStartChar(inputValue);
            }
            // Any rejected value gets the invalid-character message, which does not say which
            // character failed.
            if (!valid)
            {
                string parameter = parameterName.TrimStart(' ');
                string message =
                    string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputInvalidCharError, parameter);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 終了文字ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputStopChar(string inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the stop character check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputStopChar(inputValue, barcode, parameterName);
        }

        /// <summary>
        /// 終了文字ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputStopChar(string inputValue, LayoutItemBarcode barcode, string parameterName)
        {
            bool valid;
            // Mirrors the start character check, but asks the barcode info about stop characters
            // through IsValidStopChar.
            PrinterBarcodeInfo printerBarcodeInfo = barcode.BarcodeInfo;
            if (printerBarcodeInfo == null)
            {
                valid = string.IsNullOrEmpty(inputValue);
            }
            else
            {
                valid = printerBarcodeInfo.IsValidStopChar(inputValue);
            }
            if (!valid)
            {
                string parameter = parameterName.TrimStart(' ');
                string message =
                    string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputInvalidCharError, parameter);
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 細ﾊﾞｰ幅ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputNarrowBar(int inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the narrow bar check.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputNarrowBar(inputValue, barcode, parameterName);
        }

        /// <summary>
        /// 細ﾊﾞｰ幅ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="parameterName">ﾊﾟﾗﾒｰﾀ名</param>
        public static void CheckInputNarrowBar(int inputValue, LayoutItemBarcode barcode, string parameterName)
        {
            // Narrow bar limits are used as they are, with no unit conversion. Unlike bar width
            // there is no separate case for min exceeding max; with min 5 and max 3, every value
            // fails the range test.
            int min = barcode.NarrowBarMin;
            int max = barcode.NarrowBarMax;
            if (inputValue < min || inputValue > max)
            {
                string parameter;
                string message;
                parameter = parameterName.TrimStart(' ');
                // A single allowed width is reported by its value instead of as a range.
                if (min == max)
                {
                    message = string.Format(CultureInfo.InvariantCulture,
                        ErrorMessage.InputOtherThanSpecifiedValueError, parameter, min);
                }
                else
                {
                    message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputRangeError, parameter, min,
                        max);
                }
                throw new ArgumentException(message);
            }
        }

        /// <summary>
        /// 細隙幅ﾁｪｯｸを行います。
        /// </summary>
        /// <param name="inputValue">入力値</param>
        /// <param name="barcode">ﾊﾞｰｺｰﾄﾞ項目</param>
        /// <param name="propertyDescriptor">ﾌﾟﾛﾊﾟﾃｨの定義情報</param>
        public static void CheckInputNarrowSpace(int inputValue, LayoutItemBarcode barcode,
            PropertyDescriptor propertyDescriptor)
        {
            // Resolves the descriptor's name and delegates to the narrow space check with the same
            // barcode item.
            string parameterName = GetParameterName(propertyDescriptor);
            CheckInputNarrowSpace(inputValue, barcode, parameterName);
        }
    }
}
