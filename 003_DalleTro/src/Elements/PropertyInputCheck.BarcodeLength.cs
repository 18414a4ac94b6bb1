/*
 * Checks the byte length of a barcode field's input against rules chosen by barcode type, and
 * throws an ArgumentException with a formatted error text at the first rule that fails. An
 * allowance is first built from the generated check digit and the byte counts of the start and
 * stop characters. In preview mode that allowance is taken off the input length. A general guard
 * then rejects empty variable-length input, and one switch applies the rule for each type: exact
 * lengths, ranges, even totals, a choice of two lengths, separate limits on preByteArray and
 * postByteArray for the RSS composite types, and capacity caps for the two-dimensional types. The
 * method returns normally only when every check for the type passes.
 */
using System;
using DalleTro;
using System.Globalization;
using System.Text;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.Language;
using System.Drawing.Design;
using System.Windows.Forms;

namespace DalleTro.Elements
{
    public partial class PropertyInputCheck
    {
        /// <summary>
        /// Validates the lengths only and returns nothing. preByteArray and postByteArray are read
        /// only by the RSS_UPCA, RSS_UPCE, RSS_EAN13, RSS_EAN8 and RSS_128 cases. parameterName
        /// appears in messages with its leading spaces trimmed, and preview decides whether the
        /// allowance is subtracted from inputValue's length.
        /// </summary>
        protected static void CheckInputBarcodeLength(byte[] inputValue, byte[] preByteArray, byte[] postByteArray, LayoutItemBarcode barcode,
            string parameterName, bool preview)
        {
            // maxLength and minLength are scratch values that each case sets before it reads them;
            // the RSS cases assign maxLength more than once within one case.
            int maxLength;
            int minLength;
            // The encoding is used only to count the bytes of the start and stop characters, so
            // the allowance is measured in the same units as the byte arrays.
            Encoding encoding = barcode.Encoding;

            int checkDigitAdd;

            // The allowance is 1 for a generated check digit plus the byte counts of StartChar and
            // StopChar. For example, a generated check digit with a one-byte start and a one-byte
            // stop character gives 3. The allowance is never negative, since every part is 0 or
            // more.
            checkDigitAdd = barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation ? 1 : 0;
            checkDigitAdd += encoding.GetByteCount(barcode.StartChar);
            checkDigitAdd += encoding.GetByteCount(barcode.StopChar);

            // inputLength counts bytes, not characters, so multi-byte text counts for more than
            // its character count.
            int inputLength = inputValue.Length;
            if (preview)
            {
                // Only in preview is the allowance removed before the checks. For example, 15
                // bytes with an allowance of 3 are checked as 12. inputLength can drop to zero or
                // below here, and the guard that follows catches that for variable-length
                // barcodes.
                inputLength -= checkDigitAdd;
            }

            // This guard applies to every variable-length type except UPCAddOn, which has its own
            // 2-or-5 rule below. It rejects a length of zero or less before any type-specific rule
            // runs.
            if (barcode.BarcodeType != BarcodeTypes.UPCAddOn && barcode.VariableLength && inputLength <= 0)
            {
                // Each error path trims the leading spaces from the parameter name before putting
                // it in the message.
                string name = parameterName.TrimStart(' ');
                // The message always reports 1 as the minimum length here, whatever the allowance
                // is.
                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderDigit, name, 1);
                throw new ArgumentException(message);
            }

            // Each case either throws or breaks. Nothing falls through to the next case, so
            // exactly one rule set applies per type.
            switch (barcode.BarcodeType)
            {
                case BarcodeTypes.JAN13:
                case BarcodeTypes.JAN13_Extension:
                case BarcodeTypes.JAN13_OCR:
                case BarcodeTypes.JAN8:
                case BarcodeTypes.JAN8_Extension:
                case BarcodeTypes.JAN8_OCR:
                case BarcodeTypes.UPCE:
                case BarcodeTypes.UCC128:
                case BarcodeTypes.UCC128_OCR_Top:
                case BarcodeTypes.UCC128_OCR_Bottom:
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
                    {
                        // These types need the length to equal barcode.Length exactly, and the
                        // allowance is not added. For example, with Length 12, 12 bytes pass and
                        // 11 or 13 bytes throw. In non-preview mode a generated check digit is
                        // therefore not counted toward the length.
                        if (inputLength != barcode.Length)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthError, name, barcode.Length);
                            throw new ArgumentException(message);
                        }

                        break;
                    }

                case BarcodeTypes.UPCA_2:
                case BarcodeTypes.UPCA_2_Extension:
                case BarcodeTypes.UPCA_2_OCR:
                    {
                        // With a variable length, the input plus the allowance must total 11 to
                        // 13. The message shows that range shifted by the allowance. For example,
                        // with an allowance of 1, inputs of 10 to 12 bytes pass and the message
                        // reads 10 to 12.
                        if (barcode.VariableLength)
                        {
                            if (inputLength + checkDigitAdd < 11 || inputLength + checkDigitAdd > 13)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, name,
                                                                11 - checkDigitAdd, 13 - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        else if (barcode.Length == 11)
                        {
                            // A fixed Length of 11 needs an exact match without the allowance.
                            if (inputLength != barcode.Length)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthError, name, barcode.Length);
                                throw new ArgumentException(message);
                            }
                        }
                        else if (inputLength + checkDigitAdd < 11 || inputLength > barcode.Length)
                        {
                            // For any other fixed Length, the input plus the allowance must reach
                            // 11, while the upper bound compares the raw input with Length. For
                            // example, with Length 13 and an allowance of 1, 10 to 13 bytes pass.
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, name,
                                                            11 - checkDigitAdd, barcode.Length);
                            throw new ArgumentException(message);
                        }

                        break;
                    }

                case BarcodeTypes.CODE93:
                    {
                        // The input plus the allowance must lie between 1 and 99. For example,
                        // with an allowance of 2, up to 97 bytes pass and the message reports 97
                        // as the maximum. The reported lower bound, 1 minus the allowance, can be
                        // zero or negative.
                        if (inputLength + checkDigitAdd < 1 || inputLength + checkDigitAdd > 99)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, name,
                                                             1 - checkDigitAdd, 99 - checkDigitAdd);
                            throw new ArgumentException(message);
                        }

                        break;
                    }

                case BarcodeTypes.NW7:
                case BarcodeTypes.NW7_Short:
                case BarcodeTypes.NW7_SATOC:
                    {
                        // With no allowance the minimum is 2. With an allowance of 1 or more,
                        // Math.Max keeps the minimum at 1.
                        minLength = Math.Max(2 - checkDigitAdd, 1);

                        if (barcode.VariableLength)
                        {
                            // A variable length has only the lower bound. A fixed length also caps
                            // the raw input at barcode.Length without adding the allowance.
                            if (inputLength < minLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderDigit, name, minLength);
                                throw new ArgumentException(message);
                            }
                        }
                        else if (inputLength < minLength || inputLength > barcode.Length)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError, name, minLength, barcode.Length);
                            throw new ArgumentException(message);
                        }

                        break;
                    }

                case BarcodeTypes.Interleaved2of5:
                case BarcodeTypes.CODE128C:
                case BarcodeTypes.CODE128HighResolutionC:
                    {
                        // The input plus the allowance must be even. For example, with a generated
                        // check digit and no start or stop bytes (allowance 1), 11 bytes give 12
                        // and pass, while 12 bytes give 13 and throw.
                        if ((inputLength + checkDigitAdd) % 2 != 0)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message;
                            // The message is chosen by whether the check digit is generated,
                            // because in that case the evenness rule includes the added digit.
                            if (barcode.CheckDigitBehavior == CheckDigitBehaviorTypes.Generation)
                            {
                                message = string.Format(CultureInfo.InvariantCulture,
                                                          ErrorMessage.InputBinaryDataLengthIncludingCheckDigitError,
                                                          name);
                            }
                            else
                            {
                                message = string.Format(CultureInfo.InvariantCulture,
                                                          ErrorMessage.InputBinaryDataLengthError,
                                                          name);
                            }
                            throw new ArgumentException(message);
                        }

                        break;
                    }

                case BarcodeTypes.BookLand:
                case BarcodeTypes.UPCAddOn:
                    {
                        // The total must be exactly 2 or 5. With an allowance of 1, that means 1
                        // or 4 input bytes, and the message reports those shifted values.
                        if (inputLength + checkDigitAdd != 2 && inputLength + checkDigitAdd != 5)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthOrError, name, 2 - checkDigitAdd, 5 - checkDigitAdd);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.RSS_UPCA:
                    {
                        // The part before the separator must be exactly 11 bytes. It is checked
                        // first, so a wrong prefix is reported before any whole-input or suffix
                        // problem.
                        int preLength = 11;
                        if (preByteArray.Length != preLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthErrorBeforePipe, name, preLength);
                            throw new ArgumentException(message);
                        }

                        // The fixed-length cap applies to inputLength, which covers the whole
                        // input and not just postByteArray. A variable-length barcode skips this
                        // check.
                        if (!barcode.VariableLength)
                        {
                            maxLength = barcode.Length;
                            if (inputLength > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, maxLength);
                                throw new ArgumentException(message);
                            }
                        }

                        // maxLength is reused as the cap on postByteArray. This cap applies
                        // whether the length is fixed or variable.
                        maxLength = 2681;
                        if (postByteArray.Length > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOverDigitErrorAfterPipe, name, maxLength);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.RSS_UPCE:
                    {
                        // Same three-step order as RSS_UPCA, except that the part before the
                        // separator must be exactly 10 bytes.
                        int preLength = 10;
                        if (preByteArray.Length != preLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthErrorBeforePipe, name, preLength);
                            throw new ArgumentException(message);
                        }

                        // This is the byte value of the ASCII digit zero. The comparison relies on
                        // preByteArray holding single-byte digits.
                        byte zero = (byte)Encoding.ASCII.GetBytes("0").GetValue(0);
                        // Indexes 2 through 6, which are five bytes, must all be that zero byte.
                        // The 10-byte length check above keeps these indexes in range, so it must
                        // stay before this loop.
                        for (int index = 2; index < 7; index++)
                        {
                            if (preByteArray[index] != zero)
                            {
                                // Unlike the other errors, this message is thrown as it stands,
                                // without the parameter name.
                                throw new ArgumentException(ErrorMessage.InvalidDataError);
                            }
                        }

                        if (!barcode.VariableLength)
                        {
                            maxLength = barcode.Length;
                            if (inputLength > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, maxLength);
                                throw new ArgumentException(message);
                            }
                        }

                        maxLength = 2681;
                        if (postByteArray.Length > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOverDigitErrorAfterPipe, name, maxLength);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.RSS_EAN13:
                    {
                        // Same three-step order as RSS_UPCA, except that the part before the
                        // separator must be exactly 12 bytes.
                        int preLength = 12;
                        if (preByteArray.Length != preLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthErrorBeforePipe, name, preLength);
                            throw new ArgumentException(message);
                        }

                        if (!barcode.VariableLength)
                        {
                            maxLength = barcode.Length;
                            if (inputLength > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, maxLength);
                                throw new ArgumentException(message);
                            }
                        }

                        maxLength = 2681;
                        if (postByteArray.Length > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOverDigitErrorAfterPipe, name, maxLength);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.RSS_EAN8:
                    {
                        // Same three-step order as RSS_UPCA, except that the part before the
                        // separator must be exactly 7 bytes.
                        int preLength = 7;
                        if (preByteArray.Length != preLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthErrorBeforePipe, name, preLength);
                            throw new ArgumentException(message);
                        }

                        if (!barcode.VariableLength)
                        {
                            maxLength = barcode.Length;
                            if (inputLength > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, maxLength);
                                throw new ArgumentException(message);
                            }
                        }

                        maxLength = 2681;
                        if (postByteArray.Length > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOverDigitErrorAfterPipe, name, maxLength);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.RSS_128_CCAB:
                case BarcodeTypes.RSS_128_CCC:
                    {
                        // For the RSS_128 composites the part before the separator may be any
                        // length from 1 to 48 bytes, instead of one exact length.
                        minLength = 1;
                        maxLength = 48;
                        if (preByteArray.Length < minLength || preByteArray.Length > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeErrorBeforePipe,
                                                             name, minLength, maxLength);
                            throw new ArgumentException(message);
                        }

                        if (!barcode.VariableLength)
                        {
                            // maxLength is overwritten here, so the 48 limit above no longer
                            // applies. barcode.Length caps inputLength when the length is fixed.
                            maxLength = barcode.Length;
                            if (inputLength > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, name, maxLength);
                                throw new ArgumentException(message);
                            }
                        }

                        // The suffix cap is the same as in the other RSS composite cases.
                        maxLength = 2681;
                        if (postByteArray.Length > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputOverDigitErrorAfterPipe, name, maxLength);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.PDF417:
                    {
                        // The minimum is 1 with no allowance and 0 otherwise. The allowance is
                        // added to both sides of the fixed-length cap, so a fixed barcode in
                        // effect needs inputLength to be no more than barcode.Length.
                        minLength = Math.Max(1 - checkDigitAdd, 0);

                        if (!barcode.VariableLength)
                        {
                            maxLength = barcode.Length + checkDigitAdd;
                        }
                        else
                        {
                            maxLength = 2681;
                        }

                        // The message subtracts the allowance from the cap. For example, a
                        // variable-length PDF417 with an allowance of 1 accepts up to 2680 bytes
                        // and reports 2680.
                        if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                             name, minLength, maxLength - checkDigitAdd);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.DataMatrix:
                    {
                        // The same scheme as PDF417, with a variable-length cap of 3116 on the
                        // input plus the allowance.
                        minLength = Math.Max(1 - checkDigitAdd, 0);

                        if (!barcode.VariableLength)
                        {
                            maxLength = barcode.Length + checkDigitAdd;
                        }
                        else
                        {
                            maxLength = 3116;
                        }

                        // The reported lower bound is computed as 1 minus the allowance rather
                        // than taken from minLength. The two differ once the allowance is 2 or
                        // more, for example -1 against 0.
                        if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                             name, 1 - checkDigitAdd, maxLength - checkDigitAdd);
                            throw new ArgumentException(message);
                        }
                        break;
                    }

                case BarcodeTypes.QR1:
                    {
                        // The variable-length cap depends on the data type. Binary data is capped
                        // at 486 and every other data type at 1168, both measured on the input
                        // plus the allowance.
                        if (barcode.DataType == DataTypes.BinaryData)
                        {
                            minLength = Math.Max(1 - checkDigitAdd, 0);

                            if (!barcode.VariableLength)
                            {
                                maxLength = barcode.Length + checkDigitAdd;
                            }
                            else
                            {
                                maxLength = 486;
                            }

                            if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                 name, minLength, maxLength - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        else
                        {
                            // The non-binary branch repeats the binary one; only the
                            // variable-length cap differs.
                            minLength = Math.Max(1 - checkDigitAdd, 0);

                            if (!barcode.VariableLength)
                            {
                                maxLength = barcode.Length + checkDigitAdd;
                            }
                            else
                            {
                                maxLength = 1168;
                            }

                            if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                 name, minLength, maxLength - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        break;
                    }

                case BarcodeTypes.QR2:
                    {
                        // Same structure as QR1, with variable-length caps of 7090 for binary data
                        // and 7089 otherwise.
                        if (barcode.DataType == DataTypes.BinaryData)
                        {
                            minLength = Math.Max(1 - checkDigitAdd, 0);

                            if (!barcode.VariableLength)
                            {
                                maxLength = barcode.Length + checkDigitAdd;
                            }
                            else
                            {
                                maxLength = 7090;
                            }

                            if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                 name, minLength, maxLength - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        else
                        {
                            minLength = Math.Max(1 - checkDigitAdd, 0);

                            if (!barcode.VariableLength)
                            {
                                maxLength = barcode.Length + checkDigitAdd;
                            }
                            else
                            {
                                maxLength = 7089;
                            }

                            if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                 name, minLength, maxLength - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        break;
                    }

                case BarcodeTypes.MicroQR:
                    {
                        // Same structure again. Binary data uses the 7090 cap, while every other
                        // data type is held to 35.
                        if (barcode.DataType == DataTypes.BinaryData)
                        {
                            minLength = Math.Max(1 - checkDigitAdd, 0);

                            if (!barcode.VariableLength)
                            {
                                maxLength = barcode.Length + checkDigitAdd;
                            }
                            else
                            {
                                maxLength = 7090;
                            }

                            if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                 name, minLength, maxLength - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        else
                        {
                            minLength = Math.Max(1 - checkDigitAdd, 0);

                            if (!barcode.VariableLength)
                            {
                                maxLength = barcode.Length + checkDigitAdd;
                            }
                            else
                            {
                                maxLength = 35;
                            }

                            if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                 name, minLength, maxLength - checkDigitAdd);
                                throw new ArgumentException(message);
                            }
                        }
                        break;
                    }

                case BarcodeTypes.MAXI:
                    {
                        // For MAXI the cap depends on the mode as well as on whether the length is
                        // fixed or variable.
                        switch (barcode.MAXI_Mode)
                        {
                            case MAXI_ModeTypes.Standard:
                            case MAXI_ModeTypes.Reader:
                                {
                                    // Standard and Reader modes cap a variable-length input plus
                                    // the allowance at 138. A fixed length is capped at
                                    // barcode.Length plus the allowance, as in the other
                                    // two-dimensional cases.
                                    minLength = Math.Max(1 - checkDigitAdd, 0);

                                    if (!barcode.VariableLength)
                                    {
                                        maxLength = barcode.Length + checkDigitAdd;
                                    }
                                    else
                                    {
                                        maxLength = 138;
                                    }

                                    if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                                    {
                                        string name = parameterName.TrimStart(' ');
                                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                         name, minLength, maxLength - checkDigitAdd);
                                        throw new ArgumentException(message);
                                    }
                                    break;
                                }

                            case MAXI_ModeTypes.Delivery_Numeric:
                            case MAXI_ModeTypes.Delivery_AlphaNumeric:
                                {
                                    // The two Delivery modes work the same way with a
                                    // variable-length cap of 123.
                                    minLength = Math.Max(1 - checkDigitAdd, 0);

                                    if (!barcode.VariableLength)
                                    {
                                        maxLength = barcode.Length + checkDigitAdd;
                                    }
                                    else
                                    {
                                        maxLength = 123;
                                    }

                                    if (inputLength < minLength || inputLength + checkDigitAdd > maxLength)
                                    {
                                        string name = parameterName.TrimStart(' ');
                                        string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                                         name, minLength, maxLength - checkDigitAdd);
                                        throw new ArgumentException(message);
                                    }
                                    break;
                                }

                            // CardID and any other mode get no length check here. Only the earlier
                            // guard against empty variable-length input applies to them.
                            case MAXI_ModeTypes.CardID:
                            default:
                                {
                                    break;
                                }
                        }
                        break;
                    }

                default:
                    {
                        // The allowance is never negative, so 1 minus it is at most 1 and Math.Max
                        // makes the minimum exactly 1 for every type that reaches this case.
                        minLength = Math.Max(1 - checkDigitAdd, 1);

                        // A variable length needs only the minimum, so there is no upper limit
                        // here. A fixed length must fall between 1 and barcode.Length, and the
                        // allowance is not added. For example, with Length 8, 1 to 8 bytes pass
                        // and 9 bytes throw.
                        if (barcode.VariableLength)
                        {
                            if (inputLength < minLength)
                            {
                                string name = parameterName.TrimStart(' ');
                                string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputUnderDigit, name, minLength);
                                throw new ArgumentException(message);
                            }
                        }
                        else if (inputLength < minLength || inputLength > barcode.Length)
                        {
                            string name = parameterName.TrimStart(' ');
                            string message = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputLengthScopeError,
                                                             name, minLength, barcode.Length);
                            throw new ArgumentException(message);
                        }
                        break;
                    }
            }
        }
    }
}
