/*
 * Models one row of a table kept for an input device. The abstract TableRecord supplies the record
 * number, an optional registration number and a display row height, and StringTableRecord stores
 * the row's columns as strings. StringTableRecord can be built from an internal-format string
 * array, a fixed-width byte block, an external string array or another record. It writes itself
 * back out in internal, CSV, fixed-width or tab-delimited command layouts. Column widths come from
 * InputDeviceTableInfo.GetLengthMax for each column number in tableNoOfColumn, so that list
 * decides both the byte offsets on read and which columns are written. The Data and
 * RegistrationNoString setters raise IsChanged only when the value actually differs. A converter
 * for SeparateStringTypes offers Comma as its single choice.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using DalleTro.PropertyDisplay;
using DalleTro.Language;
using System.ComponentModel;

namespace DalleTro.Elements
{
    /// <summary>
    /// Base for table rows. Deriving from MarshalByRefObject lets instances be passed by reference
    /// across application domain boundaries. Subclasses that hold arrays override Clone to copy
    /// them.
    /// </summary>
    [Serializable]
    public abstract class TableRecord : MarshalByRefObject, ICloneable
    {
        private int mDisplayRowHeight;

        public abstract int RecordNo
        {
            get;
        }

        [LocalizedDisplayName("DisplayNameTableRegistrationNo")]
        public abstract int RegistrationNo
        {
            get;
        }

        public abstract bool IsEnabledRegistrationNo
        {
            get;
        }

        public abstract string RegistrationNoString
        {
            get;
            set;
        }

        public int DisplayRowHeight
        {
            get
            {
                return mDisplayRowHeight;
            }
            set
            {
                mDisplayRowHeight = value;
            }
        }

        public TableRecord()
        {
            // A new record has a row height of -1 until a caller assigns one; the copy constructor
            // carries the source's height over.
            mDisplayRowHeight = -1;
        }

        public virtual object Clone()
        {
            // MemberwiseClone(false) makes a shallow copy that gets its own remoting identity
            // instead of sharing this one. Reference fields such as arrays still point at the
            // originals.
            TableRecord newInstance = (TableRecord)this.MemberwiseClone(false);
            return newInstance;
        }
    }

    /// <summary>
    /// Row whose column values sit in mData, in the order of the column list used to build it.
    /// mRegistrationNo counts only while mIsEnabledRegistrationNo is true.
    /// </summary>
    [Serializable]
    public class StringTableRecord : TableRecord
    {
        private int mRecordNo;
        private int mRegistrationNo;
        private bool mIsEnabledRegistrationNo;
        private string[] mData;
        /// <summary>
        /// Excluded from serialization, so a deserialized record reports IsChanged as false.
        /// </summary>
        [NonSerialized]
        private bool mIsChanged;

        /// <summary>
        /// Creates an empty row with no columns and no registration number.
        /// </summary>
        public StringTableRecord(int recordNo)
        {
            mRecordNo = recordNo;
            mData = new string[0];
        }

        /// <summary>
        /// Reads the internal layout written by GetInternalFormatData: record no, registration no,
        /// then a length and a data entry per column. The length entries are skipped, and only the
        /// odd entries from index 3 on are kept. For example, an array of 6 entries gives (6-2)/2 =
        /// 2 columns, taken from indexes 3 and 5.
        /// </summary>
        public StringTableRecord(string[] fileData)
        {
            // The record number must parse; a bad or missing entry throws, unlike the registration
            // number below.
            mRecordNo = int.Parse(fileData[0], System.Globalization.CultureInfo.InvariantCulture);
            try
            {
                // A registration number that is empty or not an integer, such as the empty string
                // written for a disabled number, leaves the number disabled and zero.
                mRegistrationNo = int.Parse(fileData[1], System.Globalization.CultureInfo.InvariantCulture);
                mIsEnabledRegistrationNo = true;
            }
            catch
            {
                mRegistrationNo = 0;
                mIsEnabledRegistrationNo = false;
            }

            int length = fileData.Length;
            // Math.Max keeps the count from going negative for very short arrays.
            int count = Math.Max((length - 2) / 2, 0);

            mData = new string[count];
            for (int i = 0; i < count; i++)
            {
                string columnData = fileData[(i * 2) + 3];
                // Null entries become empty strings, so columns read this way are never null.
                if (columnData == null)
                {
                    columnData = string.Empty;
                }
                mData[i] = columnData;
            }
        }

        /// <summary>
        /// Parses one fixed-width record. The first registrationNoLength bytes hold the
        /// registration number, followed by one slot per column whose width is GetLengthMax of its
        /// column number, all decoded with the given encoding. For example, registrationNoLength 4
        /// with widths 10 and 20 puts the columns at byte offsets 4 and 14, 34 bytes in all.
        /// </summary>
        public StringTableRecord(int recordNo, byte[] fixedFileData, int[] tableNoOfColumn, InputDeviceInfo inputDeviceInfo, Encoding encoding, int registrationNoLength)
        {
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;

            int dataPosition = 0;

            mRecordNo = recordNo;

            string registrationNoString;
            // When the block is too short for the number, the empty string fails to parse below
            // and the number is disabled.
            if (dataPosition + registrationNoLength > fixedFileData.Length)
            {
                registrationNoString = string.Empty;
            }
            else
            {
                byte[] registrationNoByte = new byte[registrationNoLength];
                Array.Copy(fixedFileData, dataPosition, registrationNoByte, 0, registrationNoLength);
                registrationNoString = encoding.GetString(registrationNoByte);
            }
            try
            {
                mRegistrationNo = int.Parse(registrationNoString, System.Globalization.CultureInfo.InvariantCulture);
                mIsEnabledRegistrationNo = true;
            }
            catch
            {
                mRegistrationNo = 0;
                mIsEnabledRegistrationNo = false;
            }
            dataPosition = dataPosition + registrationNoLength;

            int columns = tableNoOfColumn.Length;
            mData = new string[columns];
            for (int i = 0; i < columns; i++)
            {
                int columnNo = tableNoOfColumn[i];
                int recordLengthMax = tableInfo.GetLengthMax(columnNo);

                // A column cut short by the end of the data stays empty, but the offset still moves
                // on so later columns keep their slots.
                if (dataPosition + recordLengthMax <= fixedFileData.Length)
                {
                    byte[] bData = new byte[recordLengthMax];
                    Array.Copy(fixedFileData, dataPosition, bData, 0, recordLengthMax);
                    string recordStr = encoding.GetString(bData);
                    // Trailing NUL characters are padding, matching the '\0' fill written by
                    // GetCommandFixedFormatData.
                    mData[i] = recordStr.TrimEnd('\0');
                }
                else
                {
                    mData[i] = string.Empty;
                }

                dataPosition = dataPosition + recordLengthMax;
            }
        }

        /// <summary>
        /// Reads an external row laid out as registration no followed by one entry per column, with
        /// no length entries; the record number is supplied separately. For example, 3 entries give
        /// 2 columns, taken from indexes 1 and 2.
        /// </summary>
        public StringTableRecord(int recordNo, string[] externalFileData)
        {
            mRecordNo = recordNo;
            try
            {
                mRegistrationNo = int.Parse(externalFileData[0], System.Globalization.CultureInfo.InvariantCulture);
                mIsEnabledRegistrationNo = true;
            }
            catch
            {
                mRegistrationNo = 0;
                mIsEnabledRegistrationNo = false;
            }

            int length = externalFileData.Length;
            int count = Math.Max(length - 1, 0);

            mData = new string[count];
            for (int i = 0; i < count; i++)
            {
                string columnData = externalFileData[(i * 1) + 1];
                if (columnData == null)
                {
                    columnData = string.Empty;
                }
                mData[i] = columnData;
            }
        }

        /// <summary>
        /// Copies another record under a new record number. It duplicates the data array and keeps
        /// the source's registration number, row height and changed flag.
        /// </summary>
        public StringTableRecord(int recordNo, StringTableRecord original)
        {
            mRecordNo = recordNo;
            mRegistrationNo = original.RegistrationNo;
            mIsEnabledRegistrationNo = original.IsEnabledRegistrationNo;
            string[] originalData = original.Data;
            mData = new string[originalData.Length];
            Array.Copy(originalData, mData, originalData.Length);
            this.DisplayRowHeight = original.DisplayRowHeight;
            mIsChanged = original.mIsChanged;
        }

        /// <summary>
        /// The base clone shares mData, so a fresh array is made to keep element assignments in one
        /// record out of the other; the strings themselves are immutable.
        /// </summary>
        public override object Clone()
        {
            StringTableRecord newInstance = (StringTableRecord)base.Clone();
            newInstance.mData = new string[this.mData.Length];
            Array.Copy(this.mData, newInstance.mData, this.mData.Length);
            return newInstance;
        }

        public override int RecordNo
        {
            get
            {
                return mRecordNo;
            }
        }

        public override int RegistrationNo
        {
            // A disabled number reads as 0, so only IsEnabledRegistrationNo tells a stored zero
            // apart from no number.
            get
            {
                int ret;
                if (this.IsEnabledRegistrationNo)
                {
                    ret = mRegistrationNo;
                }
                else
                {
                    ret = 0;
                }
                return ret;
            }
        }

        public override bool IsEnabledRegistrationNo
        {
            get
            {
                return mIsEnabledRegistrationNo;
            }
        }

        public override string RegistrationNoString
        {
            get
            {
                string ret;
                if (mIsEnabledRegistrationNo)
                {
                    // The D format without a precision writes the plain number: 12 becomes 12,
                    // with no leading zeros.
                    ret = mRegistrationNo.ToString("D", System.Globalization.CultureInfo.InvariantCulture);
                }
                else
                {
                    ret = string.Empty;
                }
                return ret;
            }
            set
            {
                // Empty or non-numeric input disables the number. For example, the text 0012 gives
                // 12 and enables it, while abc gives 0 and disables it.
                int filteredValue;
                bool enabled;
                if (string.IsNullOrEmpty(value))
                {
                    filteredValue = 0;
                    enabled = false;
                }
                else
                {
                    try
                    {
                        filteredValue = int.Parse(value, System.Globalization.CultureInfo.InvariantCulture);
                        enabled = true;
                    }
                    catch
                    {
                        filteredValue = 0;
                        enabled = false;
                    }
                }
                // IsChanged is raised only when the value or its enabled state differs, so
                // assigning the same number again leaves the flag alone.
                if (filteredValue != mRegistrationNo || enabled != mIsEnabledRegistrationNo)
                {
                    mRegistrationNo = filteredValue;
                    mIsEnabledRegistrationNo = enabled;
                    mIsChanged = true;
                }
            }
        }

        [LocalizedDisplayName("DisplayNameStringTableData")]
        public string[] Data
        {
            // Returns the stored array itself; writing into its elements changes the record
            // without touching IsChanged.
            get
            {
                return mData;
            }
            set
            {
                bool isChanged;

                // When either side is null, it counts as a change only if exactly one of them is
                // null; two nulls count as unchanged.
                if (mData == null || value == null)
                {
                    isChanged = !(mData == value);
                }
                else if (mData.Length == value.Length)
                {
                    // Arrays of equal length are compared element by element with ordinal string
                    // equality.
                    isChanged = false;
                    for (int i = 0; i < mData.Length; i++)
                    {
                        if (mData[i] != value[i])
                        {
                            isChanged = true;
                            break;
                        }
                    }
                }
                else
                {
                    isChanged = true;
                }

                // When nothing differs, the old array is kept and the assigned one is not stored.
                if (isChanged)
                {
                    mData = value;
                    mIsChanged = true;
                }
            }
        }

        public bool IsEmpty
        {
            get
            {
                bool isEmpty = true;
                // An enabled registration number on its own makes the row non-empty, even if every
                // column is empty.
                if (isEmpty && this.mIsEnabledRegistrationNo)
                {
                    isEmpty = false;
                }
                if (isEmpty)
                {
                    foreach (string data in this.mData)
                    {
                        if (!string.IsNullOrEmpty(data))
                        {
                            isEmpty = false;
                        }
                    }
                }
                return isEmpty;
            }
        }

        public bool IsChanged
        {
            get
            {
                return mIsChanged;
            }
            set
            {
                mIsChanged = value;
            }
        }

        /// <summary>
        /// Builds the internal layout that the string[] constructor reads back. It writes the
        /// record number as four digits, then the registration number zero-padded to
        /// registrationNoDigit digits or empty, then a byte count and data pair per column. For
        /// example, record 7 with registration 12 at 3 digits, and a column of width 120 holding 5
        /// encoded bytes, gives 0007, 012, 005 and the data.
        /// </summary>
        public string[] GetInternalFormatData(int[] tableNoOfColumn, InputDeviceTableInfo tableInfo, Encoding encoding, int registrationNoDigit)
        {
            int count = tableNoOfColumn.Length;
            string[] fileData = new string[count * 2 + 2];

            fileData[0] = mRecordNo.ToString("D4", System.Globalization.CultureInfo.InvariantCulture);
            if (this.IsEnabledRegistrationNo)
            {
                string registrationNoFormat = "D" + registrationNoDigit.ToString(System.Globalization.CultureInfo.InvariantCulture);
                fileData[1] = this.RegistrationNo.ToString(registrationNoFormat, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                fileData[1] = string.Empty;
            }

            for (int i = 0; i < count; i++)
            {
                string data;
                // Columns missing from mData are written as empty, so a short row still fills each
                // listed column.
                if (mData.Length > i)
                {
                    data = mData[i];
                }
                else
                {
                    data = string.Empty;
                }

                int lengthMax = tableInfo.GetLengthMax(tableNoOfColumn[i]);
                string lengthMaxString = lengthMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The byte count is padded to as many digits as the column's maximum width has; a
                // width of 120 gives format D3.
                int digits = lengthMaxString.Length;
                string dataLengthString = "D" + digits.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The count is in encoded bytes, not characters, so a multi-byte character adds
                // more than one.
                int dataBytes = encoding.GetByteCount(data);
                fileData[(i * 2) + 2] = dataBytes.ToString(dataLengthString, System.Globalization.CultureInfo.InvariantCulture);
                fileData[(i * 2) + 3] = data;
            }
            return fileData;
        }

        /// <summary>
        /// Builds CSV command fields: the registration number, then a length and data pair per
        /// column. Unlike the internal layout, it has no record number.
        /// </summary>
        public string[] GetCommandCsvFormatData(int[] tableNoOfColumn, InputDeviceTableInfo tableInfo, Encoding encoding, char returnCode, int registrationNoDigit)
        {
            int count = tableNoOfColumn.Length;
            string[] commandData = new string[count * 2 + 1];

            if (this.IsEnabledRegistrationNo)
            {
                string registrationNoFormat = "D" + registrationNoDigit.ToString(System.Globalization.CultureInfo.InvariantCulture);
                commandData[0] = this.RegistrationNo.ToString(registrationNoFormat, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                commandData[0] = string.Empty;
            }

            for (int i = 0; i < count; i++)
            {
                int columnNo = tableNoOfColumn[i];

                string data;
                if (mData.Length > i)
                {
                    data = mData[i];
                }
                else
                {
                    data = string.Empty;
                }

                byte[] buffer;
                // The first check passes no column name. Only if it throws is the check repeated
                // with the column's name, or with the localized name of the Data property when the
                // column has none, so the name is looked up only on failure.
                try
                {
                    buffer = PropertyInputCheck.CheckUnencodableCharacter(data, encoding, string.Empty);
                }
                catch
                {
                    string columnName = tableInfo.GetColumnName(columnNo);
                    if (string.IsNullOrEmpty(columnName))
                    {
                        PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                        PropertyDescriptor pd = pdc.Find("Data", false);
                        columnName = PropertyInputCheck.GetParameterName(pd);
                    }
                    buffer = PropertyInputCheck.CheckUnencodableCharacter(data, encoding, columnName);
                }

                int lengthMax = tableInfo.GetLengthMax(columnNo);
                string lengthMaxString = lengthMax.ToString(System.Globalization.CultureInfo.InvariantCulture);
                int digits = lengthMaxString.Length;
                string dataLengthString = "D" + digits.ToString(System.Globalization.CultureInfo.InvariantCulture);
                // The length comes from the encoded bytes, taken before line feeds are swapped for
                // returnCode.
                commandData[(i * 2) + 1] = buffer.Length.ToString(dataLengthString, System.Globalization.CultureInfo.InvariantCulture);
                // A returnCode of '\n' leaves the text as is; any other character replaces each
                // line feed.
                if (returnCode == '\n')
                {
                    commandData[(i * 2) + 2] = data;
                }
                else
                {
                    commandData[(i * 2) + 2] = data.Replace('\n', returnCode);
                }
            }
            return commandData;
        }

        /// <summary>
        /// Builds fixed-width command fields: the registration number as entry 0, then each column
        /// fitted to its maximum byte width. It measures with the printer's encoding, not a table
        /// encoding, and throws on values that are too long instead of cutting them.
        /// </summary>
        public string[] GetCommandFixedFormatData(int[] tableNoOfColumn, PrinterInfo printerInfo, InputDeviceInfo inputDeviceInfo, char returnCode, int registrationNoDigit)
        {
            InputDeviceTableInfo tableInfo = inputDeviceInfo.TableInfo;
            int count = tableNoOfColumn.Length;
            string[] printerStringArray = new string[count + 1];

            string registrationNo;
            if (this.IsEnabledRegistrationNo)
            {
                string registrationNoFormat = "D" + registrationNoDigit.ToString(System.Globalization.CultureInfo.InvariantCulture);
                registrationNo = this.RegistrationNo.ToString(registrationNoFormat, System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                registrationNo = string.Empty;
            }

            // D formatting pads but never shortens, so a number with too many digits shows up
            // here: 1234 with 3 digits gives length 4 and throws. A disabled number's empty string
            // passes.
            if (registrationNoDigit < registrationNo.Length)
            {
                PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                PropertyDescriptor pd = pdc.Find("RegistrationNo", false);
                string registrationNoKey = PropertyInputCheck.GetParameterName(pd);
                string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, registrationNoKey, registrationNoDigit);
                throw new InvalidOperationException(message);
            }
            printerStringArray[0] = registrationNo;

            Encoding encoding = printerInfo.Encoding;

            for (int i = 0; i < count; i++)
            {
                int columnNo = tableNoOfColumn[i];
                string data;
                if (mData.Length > i)
                {
                    data = mData[i];
                }
                else
                {
                    data = string.Empty;
                }

                byte[] buffer;
                try
                {
                    buffer = PropertyInputCheck.CheckUnencodableCharacter(data, encoding, string.Empty);
                }
                catch
                {
                    string columnName = tableInfo.GetColumnName(columnNo);
                    if (string.IsNullOrEmpty(columnName))
                    {
                        PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                        PropertyDescriptor pd = pdc.Find("Data", false);
                        columnName = PropertyInputCheck.GetParameterName(pd);
                    }
                    buffer = PropertyInputCheck.CheckUnencodableCharacter(data, encoding, columnName);
                }

                int lengthMax = tableInfo.GetLengthMax(columnNo);
                // A value whose encoded length exceeds the column width is rejected with the
                // column's name and width in the message.
                if (lengthMax < buffer.Length)
                {
                    string columnName = tableInfo.GetColumnName(columnNo);
                    if (string.IsNullOrEmpty(columnName))
                    {
                        PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                        PropertyDescriptor pd = pdc.Find("Data", false);
                        columnName = PropertyInputCheck.GetParameterName(pd);
                    }
                    string message = string.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.InputValueExceedMaximumDigitsError, columnName, lengthMax);
                    throw new InvalidOperationException(message);
                }

                data = printerInfo.TrimByte(data, lengthMax, true);
                // The slot is padded with NUL characters up to lengthMax, which the fixed-width
                // constructor strips again with TrimEnd on read.
                data = printerInfo.PadRightByte(data, lengthMax, '\0');	//NULL

                if (returnCode == '\n')
                {
                    printerStringArray[i + 1] = data;
                }
                else
                {
                    printerStringArray[i + 1] = data.Replace('\n', returnCode);
                }
            }
            return printerStringArray;
        }

        /// <summary>
        /// Builds tab-delimited command fields: the registration number without zero padding, then
        /// the data of each column, with no length entries.
        /// </summary>
        public string[] GetCommandTabDelimitedFormatData(int[] tableNoOfColumn, InputDeviceTableInfo tableInfo, Encoding encoding, char returnCode)
        {
            int count = tableNoOfColumn.Length;
            string[] commandData = new string[count + 1];

            if (this.IsEnabledRegistrationNo)
            {
                commandData[0] = this.RegistrationNo.ToString(System.Globalization.CultureInfo.InvariantCulture);
            }
            else
            {
                commandData[0] = string.Empty;
            }


            for (int i = 0; i < count; i++)
            {
                int columnNo = tableNoOfColumn[i];
                string data;
                if (mData.Length > i)
                {
                    data = mData[i];
                }
                else
                {
                    data = string.Empty;
                }

                // This only checks that the text can be encoded and discards the bytes; on failure
                // it does the same column-name lookup as the CSV method.
                try
                {
                    PropertyInputCheck.CheckUnencodableCharacter(data, encoding, string.Empty);
                }
                catch
                {
                    string columnName = tableInfo.GetColumnName(columnNo);
                    if (string.IsNullOrEmpty(columnName))
                    {
                        PropertyDescriptorCollection pdc = TypeDescriptor.GetProperties(typeof(StringTableRecord));
                        PropertyDescriptor pd = pdc.Find("Data", false);
                        columnName = PropertyInputCheck.GetParameterName(pd);
                    }
                    PropertyInputCheck.CheckUnencodableCharacter(data, encoding, columnName);
                }

                if (returnCode == '\n')
                {
                    commandData[(i + 1)] = data;
                }
                else
                {
                    commandData[(i + 1)] = data.Replace('\n', returnCode);
                }
            }
            return commandData;
        }

        /// <summary>
        /// Puts the registration number in brackets before the chosen column, for example [12]abc,
        /// or [] then the data when the number is disabled. An index past the end gives only the
        /// bracketed number.
        /// </summary>
        public string RegistrationNoAndDataString(int dataIndex)
        {
            string ret;
            if (this.Data != null && this.Data.Length > dataIndex)
            {
                ret = "[" + this.RegistrationNoString + "]" + this.Data[dataIndex];
            }
            else
            {
                ret = "[" + this.RegistrationNoString + "]";
            }
            return ret;
        }
    }

    /// <summary>
    /// Type converter that shows SeparateStringTypes.Comma as its localized display string and
    /// turns that string back into Comma; other values and strings go through the default enum
    /// conversion.
    /// </summary>
    class SeparateStringTypesConverter : System.ComponentModel.EnumConverter
    {
        public SeparateStringTypesConverter(Type type)
            : base(type) { }
        public override object ConvertTo(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value, Type destinationType)
        {
            if (destinationType == typeof(string) && value is SeparateStringTypes)
            {
                SeparateStringTypes st = (SeparateStringTypes)value;
                if (st == SeparateStringTypes.Comma)
                {
                    return DisplayString.SeparateStringTypesComma;
                }
            }
            return base.ConvertTo(context, culture, value, destinationType);
        }

        public override object ConvertFrom(ITypeDescriptorContext context, System.Globalization.CultureInfo culture, object value)
        {
            if (value is string)
            {
                string st = (string)value;
                if (st == DisplayString.SeparateStringTypesComma)
                {
                    return SeparateStringTypes.Comma;
                }
            }
            return base.ConvertFrom(context, culture, value);
        }

        public override TypeConverter.StandardValuesCollection GetStandardValues(ITypeDescriptorContext context)
        {
            // Comma is the only standard value offered.
            return new TypeConverter.StandardValuesCollection(new List<SeparateStringTypes> { SeparateStringTypes.Comma });
        }

        public override bool GetStandardValuesSupported(ITypeDescriptorContext context)
        {
            return true;
        }

        /// <summary>
        /// Exclusive standard values keep an editor such as a property grid to the listed choice
        /// rather than free text.
        /// </summary>
        public override bool GetStandardValuesExclusive(ITypeDescriptorContext context)
        {
            return true;
        }
    }
}
