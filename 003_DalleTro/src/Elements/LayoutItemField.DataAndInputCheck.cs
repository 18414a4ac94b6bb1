/*
 * Exposes the data and input-check properties of a layout field, each backed by the
 * LayoutFileItemField held in mLayoutFileItem. Setters compare the new value with the stored one.
 * Only on a change do they open an undo transaction, write through SetFieldValue, call SetSize and
 * commit in a finally block, so the transaction is closed even when a check throws. The IsEnabled*
 * properties decide which properties apply for the current DataType, and several getters fold that
 * decision in, so a stored value that no longer applies reads back as a default. The table
 * conversion, table number and check-type setters also compare the field against the project's
 * table and the preset table definition, asking the user or warning through message boxes. Join
 * entries are inserted, removed and swapped by rewriting slots of the fixed-length Join array with
 * SetJoin inside one transaction.
 */
using System;
using System.Collections.Generic;
using System.Text;
using System.Drawing.Design;
using System.ComponentModel;
using System.Windows.Forms;
using System.Globalization;
using DalleTro.Language;
using DalleTro.Undo;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Projects;
using DalleTro.PropertyDisplay;

namespace DalleTro.Elements
{
    public abstract partial class LayoutItemField : LayoutItem
    {
        /// <summary>
        /// Input fields always allow text. Text fields allow it unless table conversion points them
        /// at a project table whose type is System. Every other data type disables it.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledText
        {
            get
            {
                bool returnValue = false;
                switch (DataType)
                {
                    case DataTypes.Text:
                        // The && chain short-circuits, so a null ProjectFinder or an unknown table
                        // number leaves text enabled; GetProjectTable is called a second time only
                        // after the first call returned a table.
                        returnValue = !(TableConversion && ProjectFinder != null && ProjectFinder.GetProjectTable(TableNo) != null
                            && ProjectFinder.GetProjectTable(TableNo).TableType == DalleTro.Projects.TableTypes.System);
                        break;
                    case DataTypes.Input:
                        returnValue = true;
                        break;
                    default:
                        returnValue = false;
                        break;                    
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Non-Input fields always count as valid. An Input field with empty Text counts as
        /// invalid. Otherwise the length check decides: only an ArgumentException makes the value
        /// invalid, and any other exception still yields true.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsValidDumpInputDefaultValue
        {
            get
            {
                if (DataType != DataTypes.Input) { return true; }
                bool returnValue = false;

                string text = Text;
                if (!string.IsNullOrEmpty(text)) {
                    string textPlaceholder = null;
                    // With Fixed usage the length check is run against an empty string rather than
                    // the text. For example, Text "12" is checked as "" when Fixed and as "12" for
                    // any other usage.
                    switch (TextUseage) {
                        case TextUseageTypes.Fixed:
                            textPlaceholder = string.Empty;
                            break;
                        default:
                            textPlaceholder = text;
                            break;
                    }

                    try {
                        PropertyInputCheck.CheckInputLengthCheckType(textPlaceholder, this, Name);
                        returnValue = true;

                    } catch (ArgumentException) {
                        returnValue = false;

                    } catch {
                        returnValue = true;
                    }
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Fixed-usage Input fields report the separately held mInputValue; every other field
        /// reports its Text, so for those two the value cannot differ.
        /// </summary>
        public override string InputValue
        {
            get
            {
                string returnValue = null;

                if (DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed)
                {
                    returnValue = mInputValue;
                }
                else
                {
                    returnValue = Text;
                }

                return returnValue;
            }
            set
            {

            }
        }
        /// <summary>
        /// Hidden from the property grid; a plain pass-through to mInputValueCaluclationTest with
        /// no undo transaction and no SetSize.
        /// </summary>
        [Browsable(false)]
        public string InputValueCaluclationTest
        {
            get
            {
                string returnValue = mInputValueCaluclationTest;
                return returnValue;
            }
            set
            {
                mInputValueCaluclationTest = value;
            }
        }

        /// <summary>
        /// The getter returns Default whenever IsEnabledTextUseage is false, but the stored value
        /// is left untouched, so it reappears once the property becomes enabled again.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldTextUseage")]
        [Category("Data")]
        [LocalizedDescription("DisplayDescriptionTextUseage"), DefaultValue(TextUseageTypes.Default), PropertyOrder(60)]
        [ExternalParameterCondition(EditMode.Design)]
        public virtual TextUseageTypes TextUseage
        {
            get
            {
                TextUseageTypes returnValue = TextUseageTypes.Default;
                if (IsEnabledTextUseage)
                {
                    returnValue = ((LayoutFileItemField)mLayoutFileItem).TextUseage;
                }
                return returnValue;
            }
            set
            {
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                // The comparison uses the raw stored value, not the getter, so assigning Default
                // to a disabled field that stores Fixed still counts as a change.
                TextUseageTypes oldValue = file.TextUseage;
                if (oldValue != value)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(undoTransaction, mLayoutFileItem, "TextUseage", value);
                        PresetTableDefinition preset = PresetTableDefinition;
                        if (preset != null)
                        {
                            // Both flags ask whether the field is a non-empty fixed Input field
                            // before and after the change, and the preset warnings fire only when
                            // that answer flips. For example, an Input field with Text "A" going
                            // from Default to Fixed gives false then true, so both warnings show;
                            // going between two non-Fixed usages gives false twice and shows none.
                            bool oldValue2 = DataType == DataTypes.Input && oldValue == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text);
                            bool newValue = DataType == DataTypes.Input && value == TextUseageTypes.Fixed && !string.IsNullOrEmpty(Text);
                            if (oldValue2 != newValue)
                            {
                                ShowWarningForDifferenceOfInputLengthCheck(preset);
                                ShowWarningForDifferenceOfLength(preset);
                            }
                        }
                        // SetSize runs before the commit in the finally block, so the resize
                        // happens within the same transaction scope as the value change.
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// True only for Input fields that have neither table conversion nor a preset table
        /// definition. Each test runs only while the earlier ones still pass.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledTextUseage
        {
            get
            {
                bool returnValue = true;
                if (returnValue && DataType != DataTypes.Input)
                {
                    returnValue = false;
                }
                if (returnValue && TableConversion)
                {
                    returnValue = false;
                }
                if (returnValue && PresetTableDefinition != null)
                {
                    returnValue = false;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// Hidden from the grid; BinaryDataString is the visible, hex-text form of the same bytes.
        /// </summary>
        [Category("Data")]
        [LocalizedDisplayName("DisplayNameFieldBinaryData")]
        [Browsable(false)]
        [LocalizedDescription("DisplayDescriptionBinaryData"), DefaultValue(null), PropertyOrder(61)]
        [Editor(typeof(FieldBinaryEditor), typeof(System.Drawing.Design.UITypeEditor))]
        [TypeConverter(typeof(ExpandableObjectConverter))]
        [PropertiesComparerIgnore]
        [ExternalParameterCondition(EditMode.Design)]
        public virtual byte[] BinaryData
        {
            get
            {
                LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
                byte[] returnValue = field.BinaryData;
                // A null stored array is replaced by an empty one and written back to the file
                // item outside any undo transaction, so later reads and the setter's comparison
                // never see null.
                if (returnValue == null)
                {
                    returnValue = new byte[] { };
                    field.BinaryData = returnValue;
                }
                return returnValue;
            }
            set
            {
                // The bytes are compared one by one, and an equal array opens no transaction. For
                // example, old {01,02} against new {01,03} has equal lengths, mismatches at i = 1
                // and stops the loop. The value must be non-null, because its Length is read
                // directly.
                bool match = false;
                LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
                byte[] oldValue = field.BinaryData;
                if (oldValue == null)
                {
                    oldValue = new byte[] { };
                    field.BinaryData = oldValue;
                }
                if (oldValue.Length == value.Length)
                {
                    match = true;
                    int i = 0;
                    while (i < oldValue.Length && match != false)
                    {
                        if (oldValue[i] != value[i])
                        {
                            match = false;
                        }
                        i++;
                    }
                }
                else
                {
                    match = false;
                }

                if (!match)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "BinaryData", false);
                        try
                        {
                            // The validator gets the property descriptor so it can check the bytes
                            // in the context of this property.
                            PropertyInputCheck.CheckInputBinaryData(value, this, property);
                            SetFieldValue(undoTransaction, mLayoutFileItem, "BinaryData", value);
                            SetSize();
                        }
                        catch (CharNotInRangePrinterFontException ex)
                        {
                            SetFieldValue(undoTransaction, mLayoutFileItem, "BinaryData", value);
                            SetSize();
                            throw ex;
                        }
                        // For BinaryData-type fields, an empty array is stored first and only then
                        // reported with NoDataException, so the empty value stays in the
                        // transaction that the finally block commits.
                        if (DataType == DataTypes.BinaryData)
                        {
                            if (value.Length == 0)
                            {
                                throw new NoDataException(DalleTro.Language.ErrorMessage.NoPrintData);
                            }
                        }

                    }
                    catch (WarningException ex)
                    {
                        MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }

        /// <summary>
        /// Renders the bytes as two uppercase hex digits each, using the invariant culture. For
        /// example, {0x0A, 0xFF} becomes "0AFF", and an empty array gives "".
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldBinaryData")]
        [Category("Data")]
        public virtual string BinaryDataString
        {
            get
            {
                LayoutFileItemField field = (LayoutFileItemField)mLayoutFileItem;
                // Like the BinaryData getter, this writes an empty array back when the stored
                // value is null.
                if (field.BinaryData == null)
                {
                    field.BinaryData = new byte[] { };
                }
                byte[] binaryData = field.BinaryData;
                StringBuilder builder = new StringBuilder();
                foreach (byte b in binaryData)
                {
                    string c = b.ToString("X2", CultureInfo.InvariantCulture);
                    builder.Append(c);
                }
                string returnValue = builder.ToString();
                return returnValue;
            }
            // CheckInputBinaryDataString turns the text into bytes, and the result is assigned
            // through BinaryData so that its comparison, validation, undo and resize apply. A
            // WarningException from either step becomes a warning box.
            set
            {
                try
                {
                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "BinaryData", false);
                    byte[] data = PropertyInputCheck.CheckInputBinaryDataString(value, this, property);
                    this.BinaryData = data;
                }
                catch (WarningException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        /// <summary>
        /// True only for the BinaryData data type.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledBinaryData
        {
            get
            {
                bool returnValue = false;
                DataTypes type = this.DataType;
                switch (type)
                {
                    case DataTypes.BinaryData:
                        returnValue = true;
                        break;
                    default:
                        break;
                }
                return returnValue;
            }
        }

        /// <summary>
        /// The stored flag is reported as true only while IsEnabledTableConversion still allows
        /// conversion. A conversion that stops being allowed is hidden, not erased.
        /// </summary>
        [DefaultValue(false)]
        [LocalizedCategory("DisplayNameFieldCategoryTable")]
        [TypeConverter(typeof(BoolTypeConverter))]
        [LocalizedDisplayName("DisplayNameFieldTableConversion")]
        public virtual bool TableConversion
        {
            get
            {
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                bool returnValue = file.TableConversion;
                if (returnValue)
                {
                    if (!IsEnabledTableConversion)
                    {
                        returnValue = false;
                    }
                }
                return returnValue;
            }
            set
            {
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                // The raw stored flag is compared, so turning conversion off while it is hidden
                // still records a change.
                bool oldValue = file.TableConversion;
                if (oldValue != value)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(undoTransaction, mLayoutFileItem, "TableConversion", value);

                        // Records whether the user accepted the offered length increase; it
                        // suppresses the information message further down.
                        bool length = false;
                        try
                        {
                            // The table length is checked only when conversion is turned on. If
                            // the field's Length is shorter than the longest entry in the table's
                            // column, the user is asked to grow it, or, when length is not
                            // editable, a TableLengthException is thrown. For example, Length 5
                            // with a column maximum of 8 asks about 8, and Yes stores Length 8.
                            if (value)
                            {
                                int tableNo = TableNo;
                                ProjectTable table = null;
                                if (ProjectFinder != null)
                                {
                                    table = ProjectFinder.GetProjectTable(tableNo);
                                }
                                Table masterTable = null;
                                if (table != null)
                                {
                                    masterTable = table.GetTable();
                                }
                                if (masterTable != null)
                                {
                                    int maxLength = masterTable.GetMaxLength(table.ColumnIndex);
                                    if (Length < maxLength)
                                    {
                                        if (IsEnabledLength)
                                        {
                                            string message = string.Format(CultureInfo.InvariantCulture, MessageString.TableLengthConfirmation, maxLength);
                                            DialogResult result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                            if (result == DialogResult.Yes)
                                            {
                                                SetFieldValue(undoTransaction, mLayoutFileItem, "Length", maxLength);
                                                length = true;
                                            }
                                        }
                                        else
                                        {
                                            string errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableLengthError, Length);
                                            // The exception passes through the inner finally
                                            // (SetSize) and the outer finally (CommitTransaction),
                                            // so the conversion flag written above goes through
                                            // the commit step as well.
                                            throw new TableLengthException(errorMessage);
                                        }
                                    }
                                }
                            }
                            // The preset comparisons run whether conversion was turned on or off,
                            // because conversion changes both the effective char check (forced to
                            // Numeric) and the length check.
                            PresetTableDefinition preset = PresetTableDefinition;
                            if (preset != null)
                            {
                                ShowWarningForDifferenceOfInputLengthCheck(preset);
                                ShowWarningForDifferenceOfInputCharCheck(preset);
                                ShowWarningForDifferenceOfLength(preset);
                            }
                        }
                        finally
                        {
                            // SetSize sits in a finally block so that the size is recomputed even
                            // when the length check throws.
                            SetSize();
                        }

                        // The information message appears when conversion was turned on and the
                        // length was not changed here: the user answered No, the length was
                        // already long enough, or no master table was found.
                        if (value && !length)
                        {
                            MessageBox.Show(MessageString.TableConversion, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
                        }
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }
        /// <summary>
        /// Conversion is allowed only when all of the following hold: the data type is neither
        /// ExChar nor BinaryData, the field is not a search barcode, a printer font, font embedding
        /// or an already stored conversion is present, and the project has at least one table.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledTableConversion
        {
            get
            {
                bool returnValue = true;

                if (returnValue)
                {
                    switch (DataType)
                    {
                        case DataTypes.ExChar:
                        case DataTypes.BinaryData:
                            returnValue = false;
                            break;
                        default:
                            break;
                    }
                }
                if (returnValue)
                {
                    if (IsSearchBarcode)
                    {
                        returnValue = false;
                    }
                }
                if (returnValue)
                {
                    // Null Settings counts as no embedding. Reading the raw stored flag instead of
                    // the TableConversion getter avoids that getter calling back into this
                    // property. It also means an existing conversion is not disabled merely
                    // because the font is neither a printer font nor embedded.
                    bool printerFont = FontType == DalleTro.PrinterInfos.FontTypes.PrinterFont;
                    bool embedding = Settings == null ? false : Settings.FontEmbedding;
                    bool table = ((LayoutFileItemField)mLayoutFileItem).TableConversion;
                    if (!printerFont && !embedding && !table)
                    {
                        returnValue = false;
                    }
                }
                if (returnValue)
                {
                    // A null ProjectFinder counts as zero tables, which disables conversion.
                    int tableCount = ProjectFinder == null ? 0 : ProjectFinder.Tables.Count;
                    if (tableCount <= 0)
                    {
                        returnValue = false;
                    }
                }

                return returnValue;
            }
        }
        /// <summary>
        /// The setter repeats the TableConversion length check against the newly chosen table.
        /// Unlike that setter, it shows no information message and runs no preset comparisons.
        /// </summary>
        [TypeConverter(typeof(TableNoConverter))]
        [LocalizedCategory("DisplayNameFieldCategoryTable")]
        [LocalizedDisplayName("DisplayNameFieldTableNo")]
        public virtual int TableNo
        {
            get
            {
                return ((LayoutFileItemField)mLayoutFileItem).TableNo;
            }
            set
            {
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                int oldValue = file.TableNo;
                if (oldValue != value)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(undoTransaction, mLayoutFileItem, "TableNo", value);

                        try
                        {
                            // The getter is used here, so a stored but no longer allowed
                            // conversion skips the check.
                            if (TableConversion)
                            {
                                ProjectTable table = null;
                                if (ProjectFinder != null)
                                {
                                    // The new table number is looked up; it equals TableNo, since
                                    // SetFieldValue has already stored it.
                                    table = ProjectFinder.GetProjectTable(value);
                                }
                                Table masterTable = null;
                                if (table != null)
                                {
                                    masterTable = table.GetTable();
                                }
                                if (masterTable != null)
                                {
                                    int maxLength = masterTable.GetMaxLength(table.ColumnIndex);
                                    if (Length < maxLength)
                                    {
                                        if (IsEnabledLength)
                                        {
                                            string message = string.Format(CultureInfo.InvariantCulture, MessageString.TableLengthConfirmation, maxLength);
                                            DialogResult result = MessageBox.Show(message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                                            if (result == DialogResult.Yes)
                                            {
                                                SetFieldValue(undoTransaction, mLayoutFileItem, "Length", maxLength);
                                            }
                                        }
                                        else
                                        {
                                            string errorMessage = string.Format(CultureInfo.InvariantCulture, ErrorMessage.InputTableLengthError, Length);
                                            throw new TableLengthException(errorMessage);
                                        }
                                    }
                                }
                            }
                        }
                        finally
                        {
                            SetSize();
                        }
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }
        /// <summary>
        /// Starts from the default digit count in InputDeviceInfo.TableInfo. It is replaced by the
        /// table's own RecordNoDigit only when the table for TableNo is a StringTable; the 'as'
        /// cast yields null for other table types and for a missing table.
        /// </summary>
        [Browsable(false)]
        public virtual int RecordNoDigit
        {
            get
            {
                int returnValue = InputDeviceInfo.TableInfo.RecordNoDigit;
                if (ProjectFinder != null)
                {
                    Table table = ProjectFinder.GetTable(TableNo);
                    StringTable stringTable = table as StringTable;
                    if (stringTable != null)
                    {
                        returnValue = stringTable.RecordNoDigit;
                    }
                }
                return returnValue;
            }
        }
        /// <summary>
        /// Follows the TableConversion getter, so the table number is also disabled whenever
        /// conversion is no longer allowed.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledTableNo
        {
            get
            {
                bool returnValue = TableConversion;
                return returnValue;
            }
        }
        /// <summary>
        /// A plain pass-through to the stored number. A change is recorded in a transaction and
        /// triggers SetSize.
        /// </summary>
        [Category("Data")]
        [LocalizedDisplayName("DisplayNameFieldExCharNo")]
        [TypeConverter(typeof(ExCharNoConverter))]
        public virtual int ExCharNo
        {
            get
            {
                return ((LayoutFileItemField)mLayoutFileItem).ExCharNo;
            }
            set
            {
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                int oldExCharNo = file.ExCharNo;
                if (oldExCharNo != value)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(undoTransaction, mLayoutFileItem, "ExCharNo", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }
        /// <summary>
        /// True only for the ExChar data type.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledExCharNo
        {
            get
            {
                bool returnValue = DataType == DataTypes.ExChar;
                return returnValue;
            }
        }

        /// <summary>
        /// Table conversion forces Numeric, whatever is stored. Input fields return the stored
        /// value, narrowed to the values the property's type converter offers for this instance.
        /// Reference fields follow the referenced field. All other types report DontCare.
        /// </summary>
        [LocalizedCategory("DisplayNameFieldCategoryInputCheck")]
        [LocalizedDisplayName("DisplayNameFieldInputCharCheckType")]
        public virtual InputCharCheckTypes InputCharCheckType
        {
            get
            {
                InputCharCheckTypes returnValue;

                if (TableConversion)
                {
                    returnValue = InputCharCheckTypes.Numeric;
                }
                else
                {
                    switch (DataType)
                    {
                        case DataTypes.Input:
                            returnValue = ((LayoutFileItemField)mLayoutFileItem).InputCharCheckType;

                            PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "InputCharCheckType", false);
                            TypeConverter converter = descriptor == null ? null : descriptor.Converter;
                            TypeConverter.StandardValuesCollection enumerator = null;
                            if (converter != null)
                            {
                                TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);
                                if (converter.GetStandardValuesSupported(context))
                                {
                                    enumerator = converter.GetStandardValues(context);
                                }
                            }
                            // The converter's standard values are copied into a list so that
                            // Contains can test the stored value against them.
                            List<InputCharCheckTypes> list = new List<InputCharCheckTypes>();
                            if (enumerator != null)
                            {
                                foreach (object value in enumerator)
                                {
                                    list.Add((InputCharCheckTypes)value);
                                }
                            }

                            // Without standard values, the stored value is returned unchanged.
                            if (enumerator != null)
                            {
                                // A value that is not offered steps down the chain
                                // KanaAlphaSymbolic, KanaNumeric, Kana, AlphaNumericSymbolic,
                                // AlphaSymbolic, Numeric, DontCare until an offered value or
                                // DontCare is reached, so the loop always ends. For example,
                                // stored Kana with {DontCare, Numeric, AlphaSymbolic} offered
                                // steps to AlphaNumericSymbolic, which is not offered, and then to
                                // AlphaSymbolic. Values outside the chain go straight to DontCare.
                                while (returnValue != InputCharCheckTypes.DontCare && !list.Contains(returnValue))
                                {
                                    switch (returnValue)
                                    {
                                        case InputCharCheckTypes.Numeric: returnValue = InputCharCheckTypes.DontCare; break;
                                        case InputCharCheckTypes.AlphaSymbolic: returnValue = InputCharCheckTypes.Numeric; break;
                                        case InputCharCheckTypes.Kana: returnValue = InputCharCheckTypes.AlphaNumericSymbolic; break;
                                        case InputCharCheckTypes.AlphaNumericSymbolic: returnValue = InputCharCheckTypes.AlphaSymbolic; break;
                                        case InputCharCheckTypes.KanaNumeric: returnValue = InputCharCheckTypes.Kana; break;
                                        case InputCharCheckTypes.KanaAlphaSymbolic: returnValue = InputCharCheckTypes.KanaNumeric; break;
                                        default: returnValue = InputCharCheckTypes.DontCare; break;
                                    }
                                }
                            }
                            break;

                        case DataTypes.Reference:
                            LayoutItemField referenceField = ReferenceField;
                            if (referenceField != null)
                            {
                                // This calls the referenced field's getter, which applies the same
                                // rules and may follow a further reference.
                                returnValue = referenceField.InputCharCheckType;
                            }
                            else
                            {
                                returnValue = InputCharCheckTypes.DontCare;
                            }
                            break;

                        default:
                            returnValue = InputCharCheckTypes.DontCare;
                            break;
                    }
                }

                return returnValue;
            }
            set
            {
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                // The raw stored value is compared, not the forced or narrowed value the getter
                // reports.
                InputCharCheckTypes oldInputCharCheckType = file.InputCharCheckType;
                if (oldInputCharCheckType != value)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(undoTransaction, mLayoutFileItem, "InputCharCheckType", value);
                        PresetTableDefinition preset = PresetTableDefinition;
                        if (preset != null)
                        {
                            // Only the char-check difference is shown, since this setter changes
                            // nothing that affects length.
                            ShowWarningForDifferenceOfInputCharCheck(preset);
                        }
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }
        /// <summary>
        /// True only for Input fields without table conversion; under conversion the getter reports
        /// Numeric regardless.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledInputCharCheckType
        {
            get
            {
                bool returnValue = false;
                
                switch (DataType)
                {
                    case DataTypes.Input:
                        returnValue = !TableConversion;
                        break;
                    default:
                        returnValue = false;
                        break;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Applies to Input fields and to any field with table conversion. A stored value that the
        /// converter does not offer is replaced by the first offered value; with no converter or no
        /// offered values, the stored value is kept. Reference fields follow the referenced field,
        /// and the rest report DontCare.
        /// </summary>
        [LocalizedCategory("DisplayNameFieldCategoryInputCheck")]
        [LocalizedDisplayName("DisplayNameFieldInputLengthCheck")]
        public virtual InputLengthCheckTypes InputLengthCheck
        {
            get
            {
                InputLengthCheckTypes returnValue;

                if (DataType == DataTypes.Input || TableConversion)
                {
                    returnValue = ((LayoutFileItemField)mLayoutFileItem).InputLengthCheck;

                    PropertyDescriptor descriptor = TypeDescriptorUtility.GetProperty(this, "InputLengthCheck", false);
                    TypeConverter converter = descriptor == null ? null : descriptor.Converter;
                    TypeConverter.StandardValuesCollection enumerator = null;
                    if (converter != null)
                    {
                        TypeDescriptorContext context = new TypeDescriptorContext(null, this, descriptor);
                        if (converter.GetStandardValuesSupported(context))
                        {
                            enumerator = converter.GetStandardValues(context);
                        }
                    }
                    if (enumerator != null)
                    {
                        bool match = false;
                        // The loop does not stop at the first match; it only sets the flag.
                        foreach (object value in enumerator)
                        {
                            if ((InputLengthCheckTypes)value == returnValue)
                            {
                                match = true;
                            }
                        }
                        if (!match)
                        {
                            if (enumerator.Count > 0)
                            {
                                returnValue = (InputLengthCheckTypes)enumerator[0];
                            }
                        }
                    }
                }
                else if (DataType == DataTypes.Reference)
                {
                    LayoutItemField field = this.ReferenceField;
                    if (field != null)
                    {
                        returnValue = field.InputLengthCheck;
                    }
                    else
                    {
                        returnValue = InputLengthCheckTypes.DontCare;
                    }
                    
                }
                else
                {
                    returnValue = InputLengthCheckTypes.DontCare;
                }

                return returnValue;
            }
            set
            {
                // The raw stored value is compared, so replacing a value the getter had
                // substituted still counts as a change.
                LayoutFileItemField file = (LayoutFileItemField)mLayoutFileItem;
                InputLengthCheckTypes oldInputLengthCheck = file.InputLengthCheck;
                if (oldInputLengthCheck != value)
                {
                    LayoutUndoTransaction undoTransaction = StartTransaction();
                    try
                    {
                        SetFieldValue(undoTransaction, mLayoutFileItem, "InputLengthCheck", value);
                        PresetTableDefinition preset = PresetTableDefinition;
                        if (preset != null)
                        {
                            ShowWarningForDifferenceOfInputLengthCheck(preset);
                        }
                    }
                    finally
                    {
                        CommitTransaction(undoTransaction);
                    }
                }
            }
        }
        /// <summary>
        /// True only for Input fields, even though the getter also reports a stored value for
        /// converted fields of other types.
        /// </summary>
        [Browsable(false)]
        public virtual bool IsEnabledInputLengthCheck
        {
            get
            {
                bool returnValue = false;
                DataTypes type = this.DataType;
                switch (type)
                {
                    case DataTypes.Input:
                        returnValue = true;
                        break;
                    default:
                        returnValue = false;
                        break;
                }

                return returnValue;
            }
        }

        /// <summary>
        /// Returns the file item's own array. Join1 to Join5 read slots 0 to 4 directly, so reading
        /// JoinN requires the array to hold at least N entries.
        /// </summary>
        [Browsable(false)]
        [LocalizedCategory("DisplayCategoryFieldJoin"), LocalizedDisplayName("DisplayNameJoinLong"), LocalizedDescription("DisplayDescriptionJoinLong"), PropertyOrder(62)]
        public virtual LayoutFileItemJoin[] Join
        {
            get
            {
                return ((LayoutFileItemField)mLayoutFileItem).Join;
            }
        }
        /// <summary>
        /// Moves the entry at index one slot toward the start; index 0 is already first and is
        /// ignored.
        /// </summary>
        public void SetUpper(int index)
        {
            if (index == 0)
            {
                return;
            }
            this.SwapJoinItem(index, index - 1);
        }
        /// <summary>
        /// Moves the entry at index one slot toward the end; the last index, or any index beyond
        /// it, is ignored.
        /// </summary>
        public void SetLower(int index)
        {
            if (index >= this.Join.Length - 1)
            {
                return;
            }
            this.SwapJoinItem(index, index + 1);
        }
        /// <summary>
        /// Inserts an empty entry at index without changing the array length, so the last entry is
        /// dropped. Copying runs backwards from the second-to-last slot so that each entry is moved
        /// before its slot is overwritten. For example, [A,B,C,D,E] with index 1 becomes
        /// [A,new,B,C,D].
        /// </summary>
        public virtual void AddJoin(int index)
        {
            LayoutUndoTransaction undoTransaction = StartTransaction();
            try
            {
                LayoutFileItemJoin[] join = this.Join;
                int length = join.Length;
                for (int i = length - 2; i >= index; i--)
                {
                    LayoutFileItemJoin item = join[i];
                    SetJoin(i + 1, item, false);
                }
                LayoutFileItemJoin newJoin = new LayoutFileItemJoin();
                SetJoin(index, newJoin, false);
                // The search barcode is rebuilt after the reorder. A WarningException is shown,
                // and the edit is kept. Any other exception rolls the transaction back and is
                // rethrown, which skips SetSize, while the finally block still calls
                // CommitTransaction.
                try
                {
                    UpdateSearchBarcode(false);
                }
                catch (WarningException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    RollbackTransaction(undoTransaction);
                    throw;
                }
                SetSize();
            }
            finally
            {
                CommitTransaction(undoTransaction);
            }
        }
        /// <summary>
        /// Shifts every entry after index one slot earlier and fills the freed last slot with a new
        /// empty entry, so the length stays the same. For example, [A,B,C,D,E] with index 1 becomes
        /// [A,C,D,E,new].
        /// </summary>
        public virtual void RemoveJoin(int index)
        {
            LayoutUndoTransaction undoTransaction = StartTransaction();
            try
            {
                LayoutFileItemJoin[] oldJoin = this.Join;
                int length = oldJoin.Length;
                for (int i = index; i < length - 1; i++)
                {
                    SetJoin(i, oldJoin[i + 1], false);
                }
                // Join is read again for the length; the last slot is reset even when index
                // already points at it.
                SetJoin(Join.Length - 1, new LayoutFileItemJoin(), false);
                try
                {
                    // The same barcode update, warning and rollback handling applies as in
                    // AddJoin.
                    UpdateSearchBarcode(false);
                }
                catch (WarningException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    RollbackTransaction(undoTransaction);
                    throw;
                }
                SetSize();
            }
            finally
            {
                CommitTransaction(undoTransaction);
            }
        }
        /// <summary>
        /// Exchanges two entries inside a single undo transaction. Nothing happens for a null
        /// array, equal indexes or a target index outside the array. Only the target is
        /// range-checked, so indexNow must already be a valid slot.
        /// </summary>
        public void SwapJoinItem(int indexNow, int index)
        {
            LayoutFileItemJoin[] join = Join;
            if (join == null)
            {
                return;
            }
            if (indexNow == index)
            {
                return;
            }
            if (index >= Join.Length || index < 0)
            {
                return;
            }
            // Both entries are read before either slot is written; otherwise the second SetJoin
            // would copy back the entry it had just placed.
            LayoutFileItemJoin item1 = join[indexNow];
            LayoutFileItemJoin item2 = join[index];
            LayoutUndoTransaction undoTransaction = StartTransaction();
            try
            {
                SetJoin(index, item1, false);
                SetJoin(indexNow, item2, false);
                try
                {
                    // The barcode update follows the swap, with the same warning and rollback
                    // handling as in AddJoin.
                    UpdateSearchBarcode(false);
                }
                catch (WarningException ex)
                {
                    MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    RollbackTransaction(undoTransaction);
                    throw;
                }
                SetSize();
            }
            finally
            {
                CommitTransaction(undoTransaction);
            }
        }

        /// <summary>
        /// Join1 to Join5 expose slots 0 to 4 as separate grid properties. Their setters pass true
        /// to SetJoin, whereas the reordering methods above pass false.
        /// </summary>
        [TypeConverter(typeof(JoinConverter))]
        [LocalizedCategory("DisplayNameFieldCategoryJoin")]
        [Editor(typeof(JoinEditor), typeof(UITypeEditor))]
        [LocalizedDisplayName("DisplayNameFieldJoin1")]
        public virtual LayoutFileItemJoin Join1
        {
            get
            {
                return this.Join[0];
            }
            set
            {
                SetJoin(0, value, true);
            }
        }
        /// <summary>
        /// Reads and writes slot 1 of the Join array.
        /// </summary>
        [LocalizedDisplayName("DisplayNameFieldJoin2")]
        [TypeConverter(typeof(JoinConverter))]
        [LocalizedCategory("DisplayNameFieldCategoryJoin")]
        [Editor(typeof(JoinEditor), typeof(UITypeEditor))]
        public virtual LayoutFileItemJoin Join2
        {
            get
            {
                return this.Join[1];
            }
            set
            {
                SetJoin(1, value, true);
            }
        }
        /// <summary>
        /// Reads and writes slot 2 of the Join array.
        /// </summary>
        [TypeConverter(typeof(JoinConverter))]
        [LocalizedCategory("DisplayNameFieldCategoryJoin")]
        [Editor(typeof(JoinEditor), typeof(UITypeEditor))]
        [LocalizedDisplayName("DisplayNameFieldJoin3")]
        public virtual LayoutFileItemJoin Join3
        {
            get
            {
                return this.Join[2];
            }
            set
            {
                SetJoin(2, value, true);
            }
        }
        /// <summary>
        /// Reads and writes slot 3 of the Join array.
        /// </summary>
        [TypeConverter(typeof(JoinConverter))]
        [LocalizedCategory("DisplayNameFieldCategoryJoin")]
        [Editor(typeof(JoinEditor), typeof(UITypeEditor))]
        [LocalizedDisplayName("DisplayNameFieldJoin4")]
        public virtual LayoutFileItemJoin Join4
        {
            get
            {
                return this.Join[3];
            }
            set
            {
                SetJoin(3, value, true);
            }
        }
        /// <summary>
        /// Slot 4 is the highest slot exposed here. When the array holds exactly five entries, this
        /// is the entry that AddJoin drops and RemoveJoin resets to an empty entry.
        /// </summary>
        [TypeConverter(typeof(JoinConverter))]
        [LocalizedCategory("DisplayNameFieldCategoryJoin")]
        [Editor(typeof(JoinEditor), typeof(UITypeEditor))]
        [LocalizedDisplayName("DisplayNameFieldJoin5")]
        public virtual LayoutFileItemJoin Join5
        {
            get
            {
                return this.Join[4];
            }
            set
            {
                SetJoin(4, value, true);
            }
        }
    }
}
