/*
 * Validates user input for layout items and throws ArgumentException with a localized message when
 * a check fails. The barcode check strips any start and stop characters and checks the price check
 * digit when the barcode type asks for one. It then splits off the trailing digit and compares it
 * with the digit EditBarcode computes for that type. File-name checks reject characters the file
 * system forbids, then round-trip the text through an encoding to find characters it cannot
 * represent. GetParameterName supplies the readable name used in these messages, and every message
 * trims leading spaces from it.
 */
using System;
using System.Globalization;
using System.IO;
using System.ComponentModel;
using System.Collections.Generic;
using System.Text;

using DalleTro.Edit;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    public partial class PropertyInputCheck
    {
        public static void CheckInputBarcodeCheckDigit( byte[] inputValue, LayoutItemBarcode barcode, string parameterName, bool matching, bool preview )
        {
            // Without barcode info there is nothing to check against, so the input passes.
            PrinterBarcodeInfo barcodeInfo = barcode.BarcodeInfo;

            if ( barcodeInfo == null )
            {
                return;
            }


            // Outside preview, start and stop characters are added first when the barcode uses
            // them, so the stripping below always has a character to remove.
            if ( ! preview )
            {
                if ( barcode.StartStopChar )
                {
                    inputValue = EditBarcode.AddStartStopChar( inputValue, barcode.StartChar, barcode.StopChar, barcode.Encoding );
                }
            }

            // The first and last bytes are removed whenever the barcode type allows start or stop
            // characters, whether or not they were added above. For example, 7 bytes with both
            // allowed leave the middle 5, and 1 byte becomes an empty array.
            byte[] inputValueNoSSC = inputValue;
            if ( ( barcodeInfo.IsAvailableStartChar == true ) && ( inputValueNoSSC.Length >= 1 ) )
            {
                byte[] noStart = new byte[ inputValueNoSSC.Length - 1 ];
                if ( 0 < noStart.Length )
                {
                    Array.Copy( inputValueNoSSC, 1, noStart, 0, noStart.Length );
                }
                inputValueNoSSC = noStart;
            }

            if ( ( barcodeInfo.IsAvailableStopChar == true ) && ( inputValueNoSSC.Length >= 1 ) )
            {
                byte[] noStop = new byte[ inputValueNoSSC.Length - 1 ];
                if ( 0 < noStop.Length )
                {
                    Array.Copy( inputValueNoSSC, 0, noStop, 0, noStop.Length );
                }
                inputValueNoSSC = noStop;
            }

            if ( barcodeInfo.CheckDigit == CheckDigitTypes.Modulus10_3_With_Price )
            {
                byte priceCheckDigitCalculated = 0;
                byte[] priceCheckDigit = new byte[ 0 ];
                // The layout needs at least 12 bytes. Index 7 holds the stored price check digit,
                // and indexes 8 to 11 are the four price digits passed to GetCD_Price. For
                // example, in a 13-byte input, byte 7 is compared with the digit computed from
                // bytes 8, 9, 10 and 11.
                if ( 12 <= inputValueNoSSC.Length )
                {
                    priceCheckDigitCalculated = inputValueNoSSC[ 7 ];

                    byte[] inputValuePrice = new byte[ 4 ];
                    Array.Copy( inputValueNoSSC, 8, inputValuePrice, 0, 4 );
                    priceCheckDigit = EditBarcode.GetCD_Price( inputValuePrice );
                }

                bool priceCheckDigitIsOk;
                // A null result means there is nothing to compare, so the value is accepted. Any
                // result that is not exactly one byte, including an input too short to hold the
                // price, counts as a mismatch.
                if ( priceCheckDigit == null )
                {
                    priceCheckDigitIsOk = true;
                }
                else if ( priceCheckDigit.Length == 1 )
                {
                    priceCheckDigitIsOk = priceCheckDigit[ 0 ] == priceCheckDigitCalculated;
                }
                else
                {
                    priceCheckDigitIsOk = false;
                }
                // A price mismatch throws only in matching mode; otherwise execution goes on to
                // the main check digit.
                if ( priceCheckDigitIsOk == false )
                {
                    if ( matching == true )
                    {
                        string paramName = parameterName.TrimStart( new char[] { ' ' } );
                        string excepMes = string.Format( CultureInfo.InvariantCulture, Language.ErrorMessage.InputCheckDigitError, paramName );
                        throw new ArgumentException( excepMes );
                    }
                }
            }


            byte checkDigitCalculated;

            // In matching or preview mode, the last byte is taken as the supplied check digit,
            // held in checkDigitCalculated, and removed before computing. For example, 13 bytes
            // leave 12 for the calculation. In any other mode, the whole value goes to the
            // calculation and the digit to compare is 0.
            if ( ( matching == true ) || ( preview == true ) )
            {
                if ( 1 <= inputValueNoSSC.Length )
                {
                    checkDigitCalculated = inputValueNoSSC[ inputValueNoSSC.Length - 1 ];
                    byte[] noCheckDigit = new byte[ inputValueNoSSC.Length - 1 ];
                    if ( 0 < noCheckDigit.Length )
                    {
                        Array.Copy( inputValueNoSSC, 0, noCheckDigit, 0, noCheckDigit.Length );
                    }
                    inputValueNoSSC = noCheckDigit;
                }
                else
                {
                    checkDigitCalculated = 0;
                }
            }
            else
            {
                checkDigitCalculated = 0;
            }


            byte[] checkDigit;

            // Both modulus 10/3 types use the same main calculation, so the price variant is
            // checked twice: once for the price and once here. Type None yields null, which always
            // passes.
            switch ( barcodeInfo.CheckDigit )
            {
                case CheckDigitTypes.Modulus10_3:
                case CheckDigitTypes.Modulus10_3_With_Price:
                    checkDigit = EditBarcode.GetCD_Modulus10_3( inputValueNoSSC );
                    break;
                case CheckDigitTypes.Modulus10_UPCE:
                    checkDigit = EditBarcode.GetCD_Modulus10_UPCE( inputValueNoSSC );
                    break;
                case CheckDigitTypes.Modulus43:
                    checkDigit = EditBarcode.GetCD_Modulus43( inputValueNoSSC );
                    break;
                case CheckDigitTypes.Check7_DR:
                    checkDigit = EditBarcode.GetCD_Check7_DR( inputValueNoSSC );
                    break;
                case CheckDigitTypes.None:
                    checkDigit = null;
                    break;
                // An unrecognised check digit type throws even when matching is false.
                default:
                    string paramName1 = parameterName.TrimStart( new char[] { ' ' } );
                    string excepMes1 = string.Format( CultureInfo.InvariantCulture, Language.ErrorMessage.InputCheckDigitError, paramName1 );
                    throw new ArgumentException( excepMes1 );
            }

            bool checkDigitIsOk;
            // This follows the same rule as the price check. Null passes, a single byte must equal
            // the supplied digit, and any other length fails. A failure throws only when matching
            // is true.
            if ( checkDigit == null )
            {
                checkDigitIsOk = true;
            }
            else if ( checkDigit.Length == 1 )
            {
                checkDigitIsOk = checkDigit[ 0 ] == checkDigitCalculated;
            }
            else
            {
                checkDigitIsOk = false;
            }
            if ( checkDigitIsOk == false )
            {
                if ( matching == true )
                {
                    string paramName2 = parameterName.TrimStart( new char[] { ' ' } );
                    string excepMes2 = string.Format( CultureInfo.InvariantCulture, Language.ErrorMessage.InputCheckDigitError, paramName2 );
                    throw new ArgumentException( excepMes2 );
                }
            }
        }

        public static int MAXLENGTH_INTERNALNAME = 100;


        /// <summary>
        /// ファイル名項目エラーチェック
        /// </summary>
        protected static void CheckInvalidFileNameCharacter( string inputValue, string parameterName )
        {
            // IndexOfAny finds the first forbidden character. A single hit is enough to reject the
            // whole value.
            char[] old = Path.GetInvalidFileNameChars();
            int getindex = inputValue.IndexOfAny( old );
            if ( getindex >= 0 )
            {
                string chars = string.Empty;
                // The message lists every printable forbidden character, not only the ones found;
                // control characters are left out.
                foreach ( char c in old )
                {
                    if ( !Char.IsControl( c ) )
                    {
                        if ( string.IsNullOrEmpty( chars ) )
                        {
                            chars += c;
                        }
                        else
                        {
                            chars += ", " + c;
                        }
                    }
                }

                string paramName = parameterName.TrimStart( new char[] { ' ' } );
                string excepMes = string.Format( CultureInfo.InvariantCulture, Language.ErrorMessage.InvalidFileNameChar, paramName, chars );
                throw new ArgumentException( excepMes );
            }

            // Names that pass the character test must also survive Encoding.Default unchanged.
            CheckUnencodableCharacter( inputValue, Encoding.Default, parameterName );
        }

        public static byte[] CheckUnencodableCharacter( string inputValue, Encoding encoding, string parameterName )
        {
            // The value is encoded and decoded back, and any difference means some character was
            // replaced. The returned bytes are the encoded form, so callers can reuse them once
            // the check passes.
            byte[] inputValueBytes = encoding.GetBytes( inputValue );
            string inputValue1 = encoding.GetString( inputValueBytes );

            if ( inputValue != inputValue1 )
            {
                List<char> results = new List<char>();

                // Each '?' in the decoded text is mapped back to the character at the same index
                // in the input. This assumes each replaced character became one character. For
                // example, "a€b" decoded as "a?b" reports '€' from index 1.
                int getindex = inputValue1.IndexOf( '?', 0 );
                while ( getindex >= 0 )
                {
                    if ( getindex < inputValue.Length )
                    {
                        results.Add( inputValue[ getindex ] );
                    }
                    // The search stops once the last found '?' is at the end of the decoded
                    // string, so IndexOf is never started past its end.
                    if ( getindex + 1 < inputValue1.Length )
                    {
                        getindex = inputValue1.IndexOf( '?', getindex + 1 );
                    }
                    else
                    {
                        getindex = -1;
                    }
                }

                char[] inchars;
                if ( 0 < results.Count )
                {
                    inchars = results.ToArray();
                }
                else
                {
                    // If no '?' was found, the message falls back to the list of forbidden file
                    // name characters.
                    inchars = Path.GetInvalidFileNameChars();
                }


                string chars = string.Empty;
                foreach ( char c in inchars )
                {
                    if ( !Char.IsControl( c ) )
                    {
                        if ( string.IsNullOrEmpty( chars ) )
                        {
                            chars += c;
                        }
                        else
                        {
                            chars += ", " + c;
                        }
                    }
                }

                string paramName = parameterName.TrimStart( new char[] { ' ' } );
                string excepMes = string.Format( CultureInfo.InvariantCulture, Language.ErrorMessage.InvalidFileNameChar, paramName, chars );
                throw new ArgumentException( excepMes );
            }

            return inputValueBytes;
        }


        /// <summary>
        /// PropertyGridのDisplayName属性のパラメータ名を取得する
        /// </summary>
        public static string GetParameterName( PropertyDescriptor propertyDescriptor )
        {
            // Null descriptor gives an empty string. Otherwise the order is DisplayName, then a
            // DisplayNameAttribute, then the property's Name, each used only if the one before is
            // null or empty.
            string paramName;
            if ( propertyDescriptor == null )
            {
                paramName = string.Empty;
            }
            else
            {
                paramName = propertyDescriptor.DisplayName;
                if ( string.IsNullOrEmpty( paramName ) )
                {
                    DisplayNameAttribute displayname = (DisplayNameAttribute)propertyDescriptor.Attributes[ typeof( DisplayNameAttribute ) ];
                    if ( displayname == null )
                    {
                        paramName = null;
                    }
                    else
                    {
                        paramName = displayname.DisplayName;
                    }
                }
                if ( string.IsNullOrEmpty( paramName ) )
                {
                    paramName = propertyDescriptor.Name;
                }
            }
            return paramName;
        }

        protected static void CheckInputRangeValue( string inputValue, LayoutItemField field, string parameterName )
        {
            LayoutItemSequence item = field as LayoutItemSequence;
            // An empty string skips the check. Any other text goes to int.Parse, which throws
            // FormatException for non-numeric text.
            if ( !inputValue.Equals( ""))
            {
                // Bounds are inclusive. For example, with minimum 1 and maximum 999, "999" passes
                // and "1000" throws with both bounds in the message.
                if ( item.MinimumSequenceValue > int.Parse( inputValue ) || int.Parse( inputValue ) > item.MaximumSequenceValue )
                {
                    string paramName = parameterName.TrimStart( new char[] { ' ' } );
                    string excepMes = string.Format( CultureInfo.InvariantCulture, Language.ErrorMessage.InputRangeError, paramName, item.MinimumSequenceValue, item.MaximumSequenceValue );
                    throw new ArgumentException( excepMes );
                }
            }
        }

        public PropertyInputCheck()
        {
        }
    }
}
