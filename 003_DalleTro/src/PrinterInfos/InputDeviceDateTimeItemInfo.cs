/*
 * Holds an input device's date and time item capabilities, loaded from a DateTimeItem XML element.
 * The static Read consumes that element. It fills numeric limits and boolean flags from child
 * elements and appends each nested DateStandardFormat and TimeStandardFormat entry through those
 * classes' own Read. After loading, the properties expose the values without setters. The two
 * Get...StandardFormats methods filter the format lists by printer country, and
 * StringToFillingType turns a stored name into a FillingTypes value, with NotFill as the fallback.
 */
using System.Collections.Generic;
using System.Xml;

namespace DalleTro.PrinterInfos
{
    public class InputDeviceDateTimeItemInfo
    {
        /// <summary>
        /// Public so callers can locate this element; the other tag names are used only inside
        /// Read.
        /// </summary>
        public const string TAG_DateTimeItem = "DateTimeItem";
        const string TAG_FieldLengthMax = "FieldLengthMax";
        const string TAG_RealTimeFieldCountMax = "RealTimeFieldCountMax";
        const string TAG_IsAvailableDataTypeInput = "IsAvailableDataTypeInput";
        const string TAG_IsAvailableDataTypeReference = "IsAvailableDataTypeReference";
        const string TAG_IsAvailableAdditionalValueReference = "IsAvailableAdditionalValueReference";
        const string TAG_IsAvailableReferenceAsAdditionalValue = "IsAvailableReferenceAsAdditionalValue";
        const string TAG_IsAvailableSeparatelyPrinting = "IsAvailableSeparatelyPrinting";
        const string TAG_IsAvailableDisplayBeforePrinting = "IsAvailableDisplayBeforePrinting";
        const string TAG_IsAvailableDayOfWeekInNumber = "IsAvailableDayOfWeekInNumber";
        const string TAG_IsAvailableAdditionalDayAsOrdinal = "IsAvailableAdditionalDayAsOrdinal";
        const string TAG_IsAvailableAdditionalValueInputRangeCheck = "IsAvailableAdditionalValueInputRangeCheck";

        /// <summary>
        /// Numeric limits stay 0 and flags stay false when their elements are absent from the XML.
        /// </summary>
        int mFieldLengthMax;
        int mRealTimeFieldCountMax;
        bool mIsAvailableDataTypeInput;
        bool mIsAvailableDataTypeReference;
        bool mIsAvailableAdditionalValueReference;
        bool mIsAvailableReferenceAsAdditionalValue;
        bool mIsAvailableSeparatelyPrinting;
        bool mIsAvailableDisplayBeforePrinting;
        bool mIsAvailableDayOfWeekInNumber;
        bool mIsAvailableAdditionalDayAsOrdinal;
        bool mIsAvailableAdditionalValueInputRangeCheck;
        /// <summary>
        /// The format lists are created in the constructor so Read can append to them; only Read
        /// adds entries.
        /// </summary>
        List<InputDeviceDateStandardFormatInfo> mDateStandardFormats;
        List<InputDeviceTimeStandardFormatInfo> mTimeStandardFormats;

        public InputDeviceDateTimeItemInfo()
        {
            mDateStandardFormats = new List<InputDeviceDateStandardFormatInfo>();
            mTimeStandardFormats = new List<InputDeviceTimeStandardFormatInfo>();
        }

        public int FieldLengthMax
        {
            get { return mFieldLengthMax; }
        }

        public int RealTimeFieldCountMax
        {
            get { return mRealTimeFieldCountMax; }
        }

        public bool IsAvailableDataTypeInput
        {
            get { return mIsAvailableDataTypeInput; }
        }

        public bool IsAvailableDataTypeReference
        {
            get { return mIsAvailableDataTypeReference; }
        }

        public bool IsAvailableAdditionalValueReference
        {
            get { return mIsAvailableAdditionalValueReference; }
        }

        public bool IsAvailableReferenceAsAdditionalValue
        {
            get { return mIsAvailableReferenceAsAdditionalValue; }
        }

        public bool IsAvailableSeparatelyPrinting
        {
            get { return mIsAvailableSeparatelyPrinting; }
        }

        public bool IsAvailableDisplayBeforePrinting
        {
            get { return mIsAvailableDisplayBeforePrinting; }
        }

        public bool IsAvailableDayOfWeekInNumber
        {
            get { return mIsAvailableDayOfWeekInNumber; }
        }

        public bool IsAvailableAdditionalDayAsOrdinal
        {
            get { return mIsAvailableAdditionalDayAsOrdinal; }
        }

        public bool IsAvailableAdditionalValueInputRangeCheck
        {
            get { return mIsAvailableAdditionalValueInputRangeCheck; }
        }

        public IList<InputDeviceDateStandardFormatInfo> DateStandardFormats
        {
            // AsReadOnly wraps the live list, so the caller sees the current entries but cannot
            // add or remove any.
            get { return mDateStandardFormats.AsReadOnly(); }
        }

        /// <summary>
        /// Returns a new list of the date formats usable for one printer country, in stored order.
        /// </summary>
        public IList<InputDeviceDateStandardFormatInfo> GetDateStandardFormats(PrinterCountryType printerCountry)
        {
            List<InputDeviceDateStandardFormatInfo> dateStandardFormats = new List<InputDeviceDateStandardFormatInfo>();
            foreach (InputDeviceDateStandardFormatInfo dateStandardFormat in mDateStandardFormats)
            {
                bool isAvailable;
                PrinterCountryType[] availablePrinterCountries = dateStandardFormat.AvailablePrinterCountries;
                // An empty country list means the format is allowed for every country.
                if (availablePrinterCountries.Length <= 0)
                {
                    isAvailable = true;
                }
                else
                {
                    isAvailable = false;
                    // Otherwise the format is kept only if the given country appears in its list;
                    // the scan stops at the first match.
                    foreach (PrinterCountryType availablePrinterCountry in availablePrinterCountries)
                    {
                        if (availablePrinterCountry == printerCountry)
                        {
                            isAvailable = true;
                            break;
                        }
                    }
                }
                if (isAvailable)
                {
                    dateStandardFormats.Add(dateStandardFormat);
                }
            }
            // The returned list is a fresh one, so changing it does not affect the stored formats.
            return dateStandardFormats;
        }

        public IList<InputDeviceTimeStandardFormatInfo> TimeStandardFormats
        {
            get { return mTimeStandardFormats.AsReadOnly(); }
        }

        /// <summary>
        /// Same filtering as GetDateStandardFormats, applied to the time formats.
        /// </summary>
        public IList<InputDeviceTimeStandardFormatInfo> GetTimeStandardFormats(PrinterCountryType printerCountry)
        {
            List<InputDeviceTimeStandardFormatInfo> timeStandardFormats = new List<InputDeviceTimeStandardFormatInfo>();
            foreach (InputDeviceTimeStandardFormatInfo timeStandardFormat in mTimeStandardFormats)
            {
                bool isAvailable;
                PrinterCountryType[] availablePrinterCountries = timeStandardFormat.AvailablePrinterCountries;
                if (availablePrinterCountries.Length <= 0)
                {
                    isAvailable = true;
                }
                else
                {
                    isAvailable = false;
                    foreach (PrinterCountryType availablePrinterCountry in availablePrinterCountries)
                    {
                        if (availablePrinterCountry == printerCountry)
                        {
                            isAvailable = true;
                            break;
                        }
                    }
                }
                if (isAvailable)
                {
                    timeStandardFormats.Add(timeStandardFormat);
                }
            }
            return timeStandardFormats;
        }

        public static InputDeviceDateTimeItemInfo Read(XmlReader reader)
        {
            InputDeviceDateTimeItemInfo dateTimeItemInfo = new InputDeviceDateTimeItemInfo();

            // If the reader is not already on the DateTimeItem start tag, it moves forward to the
            // first descendant with that name before the tag is consumed.
            if (!reader.IsStartElement(TAG_DateTimeItem))
            {
                reader.ReadToDescendant(TAG_DateTimeItem);
            }
            // ReadStartElement throws an XmlException if the reader is still not on a DateTimeItem
            // start tag.
            reader.ReadStartElement(TAG_DateTimeItem);

            // Loops until the matching DateTimeItem end tag or the end of input, so elements after
            // this item are left for the caller.
            while (
                !(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_DateTimeItem) &&
                !reader.EOF)
            {
                if (reader.IsStartElement())
                {
                    switch (reader.Name)
                    {
                        case TAG_FieldLengthMax:
                            // ReadElementContentAs reads the text and moves past the element's end
                            // tag, so the loop must not advance again in these cases. Content of
                            // the wrong type throws.
                            dateTimeItemInfo.mFieldLengthMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_RealTimeFieldCountMax:
                            dateTimeItemInfo.mRealTimeFieldCountMax = reader.ReadElementContentAsInt();
                            break;
                        case TAG_IsAvailableDataTypeInput:
                            dateTimeItemInfo.mIsAvailableDataTypeInput = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableDataTypeReference:
                            dateTimeItemInfo.mIsAvailableDataTypeReference = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableAdditionalValueReference:
                            dateTimeItemInfo.mIsAvailableAdditionalValueReference = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableReferenceAsAdditionalValue:
                            dateTimeItemInfo.mIsAvailableReferenceAsAdditionalValue = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableSeparatelyPrinting:
                            dateTimeItemInfo.mIsAvailableSeparatelyPrinting = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableDisplayBeforePrinting:
                            dateTimeItemInfo.mIsAvailableDisplayBeforePrinting = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableDayOfWeekInNumber:
                            dateTimeItemInfo.mIsAvailableDayOfWeekInNumber = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableAdditionalDayAsOrdinal:
                            dateTimeItemInfo.mIsAvailableAdditionalDayAsOrdinal = reader.ReadElementContentAsBoolean();
                            break;
                        case TAG_IsAvailableAdditionalValueInputRangeCheck:
                            dateTimeItemInfo.mIsAvailableAdditionalValueInputRangeCheck = reader.ReadElementContentAsBoolean();
                            break;
                        case "DateStandardFormat":
                            // Nested format elements are handed whole to their own Read, which is
                            // expected to leave the reader past that element.
                            dateTimeItemInfo.mDateStandardFormats.Add(InputDeviceDateStandardFormatInfo.Read(reader));
                            break;
                        case "TimeStandardFormat":
                            dateTimeItemInfo.mTimeStandardFormats.Add(InputDeviceTimeStandardFormatInfo.Read(reader));
                            break;
                        default:
                            // An unknown element is not skipped as a subtree. The reader steps
                            // into it one node at a time, so its children also pass through this
                            // switch.
                            reader.Read();
                            break;
                    }
                }
                else if (!(reader.NodeType == XmlNodeType.EndElement && reader.Name == TAG_DateTimeItem))
                {
                    // Text, whitespace and other end tags are stepped over one node at a time.
                    reader.Read();
                }
            }
            // Consumes the DateTimeItem end tag, so the reader is positioned after this item.
            reader.ReadEndElement();

            return dateTimeItemInfo;
        }

        /// <summary>
        /// Matches the exact, case-sensitive enum name. Null, empty or unknown text returns
        /// NotFill, the same result as the text "NotFill".
        /// </summary>
        public static FillingTypes StringToFillingType(string fillingTypeString)
        {
            if (fillingTypeString == FillingTypes.NotFill.ToString())
            {
                return FillingTypes.NotFill;
            }
            else if (fillingTypeString == FillingTypes.AlignLeftWithSpace.ToString())
            {
                return FillingTypes.AlignLeftWithSpace;
            }
            else if (fillingTypeString == FillingTypes.AlignRightWithSpace.ToString())
            {
                return FillingTypes.AlignRightWithSpace;
            }
            else if (fillingTypeString == FillingTypes.AlignRightWithZero.ToString())
            {
                return FillingTypes.AlignRightWithZero;
            }
            else
            {
                return FillingTypes.NotFill;
            }
        }
    }
}
