/*
 * Defines the layout field that produces a counter value which steps up or down by a set amount.
 * Many inherited field options are pinned to fixed values, and their setters discard whatever is
 * written. The field's own settings live in a LayoutFileItemSequence held in mLayoutFileItem.
 * Setters change them through SetFieldValue between StartTransaction and CommitTransaction, so
 * every real change becomes one undoable step. Device limits come from InputDeviceInfo, and much
 * of the behaviour switches on whether the device reports IsAditionalFunctionSequenceNumber.
 * ChangePrinter calls AdjustFixValueSequence with the new and old device flags, and it uses
 * getDirection and getAddAndSubSequenceValue to convert the stored direction and step.
 */
using System;
using System.Collections.Generic;
using System.Text;
using DalleTro.Edit;
using DalleTro.Undo;
using DalleTro.Files;
using DalleTro.PrinterInfos;
using System.ComponentModel;
using DalleTro.PropertyDisplay;
using DalleTro.Finder;
using DalleTro.Language;
using System.Reflection;
using System.Windows.Forms;

namespace DalleTro.Elements
{
    /// <summary>
    /// Many inherited members are overridden here to return a constant, with empty setters, and
    /// Browsable(false) hides most of them from the property grid. Loaded or pasted values
    /// therefore cannot switch those options on for a sequence field.
    /// </summary>
    [Serializable]
    [TypeConverter(typeof(LayoutItemSequenceConverter))]
    public class LayoutItemSequence : LayoutItemField
    {
        /// <summary>
        /// Used for a newly created item. PrinterInfo is read once and its default barcode OCR font
        /// and basic info seed the printer font, so a new sequence starts with the device's OCR
        /// font.
        /// </summary>
        public LayoutItemSequence(LayoutItemFinder layoutFinder)
            : base(layoutFinder)
        {
            PrinterInfo printerInfo = PrinterInfo;
            InitPrinterFont(printerInfo.DefaultBarcodeOCRFontInfo, printerInfo.BasicInfo);
        }

        /// <summary>
        /// Wraps an existing sequence file item and does not call InitPrinterFont, leaving font
        /// setup to the base constructor.
        /// </summary>
        public LayoutItemSequence(LayoutFileItemSequence fileItemSequence, LayoutItemFinder layoutFinder)
            : base(fileItemSequence, layoutFinder)
        {
        }

        public override string DefaultName
        {
            get { return DisplayString.DefaultSequenceName; }
        }

        /// <summary>
        /// Reverse always reads false, and its setter ignores values; IsEnabledReverse below keeps
        /// the option disabled.
        /// </summary>
        public override bool Reverse
        {
            get { return false; }
            set { }
        }

        [Browsable(false)]
        public override bool IsEnabledReverse
        {
            get { return false; }
        }

        /// <summary>
        /// Windows fonts are offered only when the layout settings enable FontEmbedding; with no
        /// settings object the option is disabled.
        /// </summary>
        public override bool IsEnabledWindowsFont
        {
            get
            {
                bool result;
                LayoutSettings settings = this.Settings;
                if (settings == null)
                {
                    result = false;
                }
                else
                {
                    result = settings.FontEmbedding;
                }
                bool enabledWindowsFont = result;
                return enabledWindowsFont;
            }
        }

        /// <summary>
        /// For Text data, print history is allowed when fixed text exists or the length can be
        /// edited. For example, empty Text with IsEnabledLength true still allows it. Every other
        /// data type uses the base rule.
        /// </summary>
        public override bool IsAllowPrintHistory
        {
            get
            {
                bool result;
                DataTypes dataType = this.DataType;
                if (dataType == DataTypes.Text)
                {
                    result = (!string.IsNullOrEmpty(this.Text) || this.IsEnabledLength);
                }
                else
                {
                    result = base.IsAllowPrintHistory;
                }
                return result;
            }
        }

        /// <summary>
        /// Condition tables are not offered for sequence fields.
        /// </summary>
        public override bool IsAllowConditionTable
        {
            get { return false; }
        }

        /// <summary>
        /// Sequence when this item is itself an input field. Otherwise it is Reference if it points
        /// at an input field, and None both when there is no reference and when the referenced
        /// field is not an input field.
        /// </summary>
        public override FieldTypes FieldType
        {
            get
            {
                FieldTypes result;
                if (this.IsInputFieldItem)
                {
                    result = FieldTypes.Sequence;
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
                        result = FieldTypes.Reference;
                    }
                    else
                    {
                        result = FieldTypes.None;
                    }
                }
                return result;
            }
        }

        public override IList<PrinterFontType> AvailablePrinterFontTypes
        {
            get
            {
                // A fresh list is built on each read, so a caller may change the returned list
                // without affecting later reads.
                List<PrinterFontType> list = new List<PrinterFontType>();
                list.Add(PrinterFontType.ANK);
                list.Add(PrinterFontType.Kanji);
                list.Add(PrinterFontType.Outline);
                list.Add(PrinterFontType.Outline_Kanji);
                list.Add(PrinterFontType.Scalable);
                // Scalable is dropped when the device's extended commands lack scalable font
                // support.
                if (!this.InputDeviceInfo.ExtendedCommandInfo.IsAvailableScalableFont)
                {
                    list.Remove(PrinterFontType.Scalable);
                }
                // Both outline types are dropped only when the device lacks outline fonts and the
                // printer is not LorveVel-compatible as well. A compatible printer keeps them even
                // on a device without outline support.
                if (!this.InputDeviceInfo.ExtendedCommandInfo.IsAvailableOutLineFont && !this.PrinterInfo.EnabledIsSettingsLorveVelCompatiblePrinter)
                {
                    list.Remove(PrinterFontType.Outline);
                    list.Remove(PrinterFontType.Outline_Kanji);
                }
                return list;
            }
        }

        [Browsable(false)]
        public override bool FontVertical
        {
            get { return false; }
            set { }
        }

        /// <summary>
        /// Horizontal alignment is enabled only for Windows fonts; PrinterFont and any other font
        /// type leave it disabled.
        /// </summary>
        public override bool IsEnabledHorizontalAlignment
        {
            get
            {
                bool result;
                switch (this.FontType)
                {
                    case DalleTro.PrinterInfos.FontTypes.PrinterFont:
                        result = false;
                        break;
                    case DalleTro.PrinterInfos.FontTypes.WindowsFont:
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
        /// The device's SequenceItemInfo caps the field length; with no input device the base limit
        /// applies.
        /// </summary>
        public override int LengthMax
        {
            get
            {
                int lengthMax;
                InputDeviceInfo deviceInfo = this.InputDeviceInfo;
                if (deviceInfo == null)
                {
                    lengthMax = base.LengthMax;
                }
                else
                {
                    lengthMax = deviceInfo.SequenceItemInfo.FieldLengthMax;
                }
                return lengthMax;
            }
        }

        /// <summary>
        /// Filling is fixed to right alignment with zero padding and cannot be edited, as
        /// IsEnabledFilling reports false. AddJoin and RemoveJoin give new join entries the same
        /// filling.
        /// </summary>
        public override DalleTro.PrinterInfos.FillingTypes Filling
        {
            get { return DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero; }
            set { }
        }

        public override bool IsEnabledFilling
        {
            get { return false; }
        }

        /// <summary>
        /// Binary data is rejected unconditionally; the throw is the signal that this data type
        /// cannot be chosen.
        /// </summary>
        public override void CheckEnabledDataTypeBinaryData()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        /// <summary>
        /// External-character data is rejected in the same unconditional way.
        /// </summary>
        public override void CheckEnabledDataTypeExChar()
        {
            throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
        }

        /// <summary>
        /// Input data is rejected only when a device is present and its SequenceItemInfo disallows
        /// it. With no device the check passes; the Joined and Reference checks below follow the
        /// same pattern.
        /// </summary>
        public override void CheckEnabledDataTypeInput()
        {
            InputDeviceInfo deviceInfo = this.InputDeviceInfo;
            if (deviceInfo != null && !deviceInfo.SequenceItemInfo.IsAvailableDataTypeInput)
            {
                throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
            }
        }

        public override void CheckEnabledDataTypeJoined()
        {
            InputDeviceInfo deviceInfo = this.InputDeviceInfo;
            if (deviceInfo != null && !deviceInfo.SequenceItemInfo.IsAvailableDataTypeJoined)
            {
                throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
            }
        }

        public override void CheckEnabledDataTypeReference()
        {
            InputDeviceInfo deviceInfo = this.InputDeviceInfo;
            if (deviceInfo != null && !deviceInfo.SequenceItemInfo.IsAvailableDataTypeReference)
            {
                throw new InvalidOperationException(ErrorMessage.InvalidDataTypeError);
            }
        }

        /// <summary>
        /// Text usage is fixed to Default and hidden, which also decides the InputValue branch
        /// further down.
        /// </summary>
        [Browsable(false)]
        public override TextUseageTypes TextUseage
        {
            get { return TextUseageTypes.Default; }
            set { }
        }

        public override bool IsEnabledTextUseage
        {
            get { return false; }
        }

        /// <summary>
        /// Reads return a new empty array on each call, and writes are discarded.
        /// </summary>
        [Browsable(false)]
        public override byte[] BinaryData
        {
            get { return new byte[] { }; }
            set { }
        }

        /// <summary>
        /// Hidden from the grid but still passed through to the base class in both directions.
        /// </summary>
        [Browsable(false)]
        public override string BinaryDataString
        {
            get { return base.BinaryDataString; }
            set { base.BinaryDataString = value; }
        }

        /// <summary>
        /// The external-character number reads 0 and ignores writes.
        /// </summary>
        [Browsable(false)]
        public override int ExCharNo
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Input character checking is fixed to Numeric and cannot be edited.
        /// </summary>
        [Browsable(false)]
        public override InputCharCheckTypes InputCharCheckType
        {
            get { return InputCharCheckTypes.Numeric; }
            set { }
        }

        public override bool IsEnabledInputCharCheckType
        {
            get { return false; }
        }

        [Browsable(false)]
        public override InputLengthCheckTypes InputLengthCheck
        {
            // Without a device the result is Completion. A device with the advanced
            // sequence-number command forces InputRequired whatever was chosen. Otherwise
            // SequenceInputLengthCheck is mapped one to one, and any unlisted value falls back to
            // InputRequired.
            get
            {
                InputLengthCheckTypes result;
                InputDeviceInfo deviceInfo = this.InputDeviceInfo;
                if (deviceInfo == null)
                {
                    result = InputLengthCheckTypes.Completion;
                }
                else if (deviceInfo.ExtendedCommandInfo.IsAdvancedSequenceNumber)
                {
                    result = InputLengthCheckTypes.InputRequired;
                }
                else
                {
                    switch(SequenceInputLengthCheck)
                    {
                        case SequenceInputLengthCheckTypes.Completion:
                            result = InputLengthCheckTypes.Completion;
                            break;
                            
                        case SequenceInputLengthCheckTypes.InputRequired:
                            result = InputLengthCheckTypes.InputRequired;
                            break;

                        case SequenceInputLengthCheckTypes.NoZeroInput:
                            result = InputLengthCheckTypes.NoZeroInput;
                            break;

                        default:
                            result = InputLengthCheckTypes.InputRequired;
                            break;
                    }
                }
                return result;
            }
            // The value goes to the base property, but the getter above never reads the base
            // value, so what is written here does not change what this class reports.
            set
            {
                base.InputLengthCheck = value;
            }
        }

        public override bool IsEnabledInputLengthCheck
        {
            // Editable only on an additional-function device with DataType Input.
            get
            {
                bool result;
                if (this.IsAditionalFunctionSequenceNumber)
                {
                    if (this.DataType == DataTypes.Input)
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
                    // On a device without the additional function, reading this property resets
                    // SequenceInputLengthCheck to Completion. That write opens an undo transaction
                    // when the stored value differs, so a property-grid refresh can change stored
                    // data.
                    result = false;
                    this.SequenceInputLengthCheck = SequenceInputLengthCheckTypes.Completion;
                }
                return result;
            }
        }

        /// <summary>
        /// Join slots 2 through 30 are hidden, read as null and ignore writes; AddJoin and
        /// RemoveJoin work on the Join array instead.
        /// </summary>
        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join2
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join3
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join4
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join5
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join6
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join7
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join8
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join9
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join10
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join11
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join12
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join13
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join14
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join15
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join16
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join17
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join18
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join19
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join20
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join21
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join22
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join23
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join24
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join25
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join26
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join27
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join28
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join29
        {
            get { return null; }
            set { }
        }

        [Browsable(false)]
        public override DalleTro.Files.LayoutFileItemJoin Join30
        {
            get { return null; }
            set { }
        }

        /// <summary>
        /// Join filling cannot be edited for any reference item, value or edit type, matching the
        /// fixed zero filling of joins created here.
        /// </summary>
        public override bool IsEnabledJoinFilling(LayoutItem referenceItem, DalleTro.PrinterInfos.FillingTypes currentValue, DalleTro.Files.EditTypes editType)
        {
            return false;
        }

        /// <summary>
        /// Table conversion is off in this class, so the TableConversion branches in
        /// IsEnabledLength, IsEnabledVariableLength and SequenceInputLengthCheck are not taken
        /// unless a subclass overrides it.
        /// </summary>
        [Browsable(false)]
        public override bool TableConversion
        {
            get { return false; }
            set { }
        }

        public override bool IsEnabledTableConversion
        {
            get { return false; }
        }

        [Browsable(false)]
        public override int TableNo
        {
            get { return 0; }
            set { }
        }

        /// <summary>
        /// Returns true without inspecting allFields.
        /// </summary>
        public override bool CheckSequenceItemIncluded(IList<LayoutItemField> allFields)
        {
            return true;
        }

        /// <summary>
        /// Reporting no defined area means IsEnabledVariableLength never consults FreeSize for this
        /// class.
        /// </summary>
        public override bool IsAreaDefined
        {
            get { return false; }
        }

        public override bool IsEnabledSearchBarcode
        {
            get { return false; }
        }

        [Browsable(false)]
        [LocalizedDisplayName("DisplayNameSequenceDirection")]
        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        public SequenceDirectionTypes Direction
        {
            // A referenced sequence supplies the direction, and that item may itself follow its
            // own reference. Without a sequence reference, the value comes from this item's own
            // file item.
            get
            {
                SequenceDirectionTypes direction;
                LayoutItemSequence reference = this.ReferenceField as LayoutItemSequence;
                if (reference == null)
                {
                    // The cast relies on mLayoutFileItem holding a LayoutFileItemSequence, which
                    // is what CreateLayoutFileItem produces; the other casts in this class rely on
                    // the same thing.
                    direction = ((LayoutFileItemSequence)this.mLayoutFileItem).Direction;
                }
                else
                {
                    direction = reference.Direction;
                }
                return direction;
            }

            // The comparison and the write both use this item's own stored value, even when the
            // getter reports a referenced item's direction.
            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                SequenceDirectionTypes oldValue = file.Direction;

                // An unchanged value opens no transaction, so assigning the same direction records
                // no undo step.
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "Direction", value);
                        // The item's size is recomputed inside the same transaction, so undo
                        // restores the direction and the size together.
                        this.SetSize();
                    }
                    finally
                    {
                        // The transaction is closed in finally, so it ends even when SetFieldValue
                        // or SetSize throws.
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [LocalizedDisplayName("DisplayNameSequenceAddAndSub")]
        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        public int AddAndSubSequenceValue
        {
            // The step amount is read straight from this item's file item; unlike Direction, it
            // does not follow a reference.
            get
            {
                int no = ((LayoutFileItemSequence)this.mLayoutFileItem).AddAndSubSequenceValue;
                return no;
            }

            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                int oldValue = file.AddAndSubSequenceValue;
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "AddAndSubSequenceValue", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        [TypeConverter(typeof(BoolTypeConverter))]
        [LocalizedDisplayName("DisplayNameSequenceSave")]
        public bool SaveSequenceValue
        {
            // Besides being stored, this flag gates IsEnabledClearTimingSequence and the Text case
            // of IsEnabledSetPassCheckValueSequence.
            get
            {
                bool no = ((LayoutFileItemSequence)this.mLayoutFileItem).SaveSequenceValue;
                return no;
            }

            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                bool oldValue = file.SaveSequenceValue;
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "SaveSequenceValue", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        [TypeConverter(typeof(ClearTimingSequenceForGuiConverter))]
        [LocalizedDisplayName("DisplayNameSequenceClearTiming")]
        public ClearTimingSequenceTypes ClearTimingSequence
        {
            get
            {
                // The GUI converter attached above controls which timing values the grid offers;
                // the stored value is returned as it is.
                ClearTimingSequenceTypes no = ((LayoutFileItemSequence)this.mLayoutFileItem).ClearTimingSequence;
                return no;
            }

            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                ClearTimingSequenceTypes oldValue = file.ClearTimingSequence;
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "ClearTimingSequence", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        [LocalizedDisplayName("DisplayNameSequenceNumberOfPrints")]
        public int NumberOfPrints
        {
            get
            {
                // The stored SequenceCountValue is reported as 1 for Reference and Joined data.
                // For example, a stored 5 reads as 1 once DataType is Reference. The setter still
                // writes the stored count whatever the data type.
                int value = ((LayoutFileItemSequence)this.mLayoutFileItem).SequenceCountValue;
                if( this.DataType == DataTypes.Reference || this.DataType == DataTypes.Joined)
                {
                    value = 1;
                }

                return value;
            }

            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                int oldValue = file.SequenceCountValue;
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "SequenceCountValue", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [LocalizedDisplayName("DisplayNameSequenceMinimum")]
        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        public int MinimumSequenceValue
        {
            get
            {
                // The stored minimum is reported as 0 when the length cannot be edited. It is also
                // 0 when its decimal text is longer than Length, counting a minus sign. For
                // example, 1200 with Length 3 gives "1200", 4 characters, so it reads as 0, while
                // 120 reads unchanged.
                int value = ((LayoutFileItemSequence)this.mLayoutFileItem).MinimumSequenceValue;
                if(!this.IsEnabledLength )
                {
                    value = 0;
                }
                else
                {
                    int mimValue = value.ToString().Length;
                    
                    if( Length < mimValue )
                    {
                        value = 0;
                    }
                }

                return value;
            }
            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                int oldValue = file.MinimumSequenceValue;
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "MinimumSequenceValue", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [LocalizedDisplayName("DisplayNameSequenceMaximum")]
        [LocalizedCategory("DisplayNameSequenceCategorySequence")]
        public int MaximumSequenceValue
        {
            get
            {
                // When the length cannot be edited, the maximum is derived from Length instead of
                // stored data.
                int value = ((LayoutFileItemSequence)this.mLayoutFileItem).MaximumSequenceValue;
                if (!this.IsEnabledLength)
                {
                    // The maximum is written as Length nines and parsed. Length 4 gives "9999",
                    // which reads as 9999, and Length 10 gives "9999999999", which exceeds int, so
                    // TryParse fails and int.MaxValue is used. The stored value stays in place
                    // only when the string is empty.
                    string maxValueString = new string('9', this.Length);
                    if (!maxValueString.Equals(""))
                    {
                        int parsedValue;
                        value = int.TryParse(maxValueString, out parsedValue) ? parsedValue : int.MaxValue;
                    }
                }
                else
                {
                    // When the stored maximum has more decimal characters than Length, it is
                    // replaced by the largest number with Length digits. A value that fits is
                    // returned as stored.
                    int maxValue = value.ToString().Length;   

                    if(  Length < maxValue )
                    {
                        int i = 0;

                        // This sums the powers of ten below Length, and then multiplies by 9. For
                        // Length 3 the loop gives 1 + 10 + 100 = 111, and 9 * 111 = 999.
                        for (int j = 0; j < Length; j++)
                        {
                            i = i + (int)Math.Pow(10, j);
                        }

                        value = 9 * i;
                    }
                }

                return value;
            }
            set
            {
                LayoutFileItemSequence file = (LayoutFileItemSequence)this.mLayoutFileItem;
                int oldValue = file.MaximumSequenceValue;
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        this.SetFieldValue(transaction, this.mLayoutFileItem, "MaximumSequenceValue", value);
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        [Browsable(false)]
        public bool IsEnabledDirection
        {
            // Direction cannot be edited for Reference items, whose Direction getter reports the
            // referenced sequence. It is also locked on additional-function devices, where
            // AdjustFixValueSequence normalises it to Addition.
            get
            {
                return this.DataType != DataTypes.Reference && !this.IsAditionalFunctionSequenceNumber;
            }
        }

        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            // Editing is delegated to EditSequence; this overload asks for the pre-edit result.
            EditSequence editField = EditSequence.GetPreEditResult(this, mode);
            return editField;
        }

        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            // Without a page argument, page 1 is used.
            EditSequence editField = EditSequence.GetEditResult(this, mode, 1);
            return editField;
        }

        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            EditSequence editField = EditSequence.GetEditResult(this, mode, page);
            return editField;
        }

        /// <summary>
        /// Producing a LayoutFileItemSequence here is what makes the casts of mLayoutFileItem in
        /// this class valid.
        /// </summary>
        protected override LayoutFileItem CreateLayoutFileItem()
        {
            return new LayoutFileItemSequence();
        }

        public override void AddJoin(int index)
        {
            LayoutUndoTransaction transaction = this.StartTransaction();
            try
            {
                // The join array has a fixed length, so inserting shifts entries right and the old
                // last entry drops off.
                LayoutFileItemJoin[] currentJoinValue = this.Join;
                int last = currentJoinValue.Length - 2;
                // Starting at Length - 2 and walking backwards moves each entry before its old
                // slot is overwritten. With 4 slots and index 1, slot 3 takes old slot 2, slot 2
                // takes old slot 1, and then slot 1 receives the new join.
                for (int i = last; i >= index; i--)
                {
                    LayoutFileItemJoin fileItemJoin = currentJoinValue[i];
                    this.SetJoin(i + 1, fileItemJoin, false);
                }

                LayoutFileItemJoin fileItemJoin2 = new LayoutFileItemJoin();
                // The new join uses the same right-aligned zero filling that this class fixes for
                // itself.
                fileItemJoin2.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                this.SetJoin(index, fileItemJoin2, false);

                // A WarningException from the barcode update is shown as a warning box and the
                // change is kept. Any other exception rolls the transaction back and is rethrown
                // to the caller.
                try
                {
                    this.UpdateSearchBarcode(false);
                }
                catch (WarningException wx)
                {
                    MessageBox.Show(wx.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    this.RollbackTransaction(transaction);
                    throw;
                }

                // Size is recomputed inside the transaction, after the join list has changed.
                this.SetSize();
            }
            finally
            {
                this.CommitTransaction(transaction);
            }
        }

        public override void RemoveJoin(int index)
        {
            LayoutUndoTransaction transaction = this.StartTransaction();
            try
            {
                // Removal shifts the following entries left, and a fresh join refills the last
                // slot, so the array keeps its length.
                LayoutFileItemJoin[] currentJoinValue = this.Join;
                int last = currentJoinValue.Length;
                // Walking forwards reads slot i + 1 before it is overwritten. With 4 slots and
                // index 1, slot 1 takes old slot 2, slot 2 takes old slot 3, and slot 3 gets the
                // new default join.
                for (int i = index; i < last - 1; i++)
                {
                    this.SetJoin(i, currentJoinValue[i + 1], false);
                }


                LayoutFileItemJoin fileItemJoin2 = new LayoutFileItemJoin();
                fileItemJoin2.Filling = DalleTro.PrinterInfos.FillingTypes.AlignRightWithZero;
                this.SetJoin(this.Join.Length - 1, fileItemJoin2, false);

                // Warnings and errors from the barcode update are handled the same way as in
                // AddJoin.
                try
                {
                    this.UpdateSearchBarcode(false);
                }
                catch (WarningException wx)
                {
                    MessageBox.Show(wx.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
                catch
                {
                    this.RollbackTransaction(transaction);
                    throw;
                }

                this.SetSize();
            }
            finally
            {
                this.CommitTransaction(transaction);
            }
        }

        public override LayoutItemField.ReferenceFieldAllowedTypes IsAllowedReferenceField(LayoutItemField referenceField, LayoutItemField.FieldReferenceTypes fieldReferenceType, IList<LayoutItemField> allFields)
        {
            // The base class decides first; the switch below only narrows an Allowed result and
            // never widens a refusal.
            LayoutItemField.ReferenceFieldAllowedTypes isAllowedReferenceField = base.IsAllowedReferenceField(referenceField, fieldReferenceType, allFields);
            if (isAllowedReferenceField == LayoutItemField.ReferenceFieldAllowedTypes.Allowed)
            {
                switch (fieldReferenceType)
                {
                    // Joins may take only text items as their source.
                    case LayoutItemField.FieldReferenceTypes.Join:
                        if (referenceField is LayoutItemText)
                        {
                            isAllowedReferenceField = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        else
                        {
                            isAllowedReferenceField = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        }
                        break;

                    // A Reference may point only at another sequence item, so reference chains
                    // stay among sequence fields.
                    case LayoutItemField.FieldReferenceTypes.Reference:
                        if (referenceField is LayoutItemSequence)
                        {
                            isAllowedReferenceField = LayoutItemField.ReferenceFieldAllowedTypes.Allowed;
                        }
                        else
                        {
                            isAllowedReferenceField = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        }
                        break;

                    // Any other kind of reference is refused for sequence fields.
                    default:
                        isAllowedReferenceField = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
                        break;
                }
            }

            // LayoutItemBinaryData is refused last, even when the checks above allowed it.
            if ((isAllowedReferenceField == LayoutItemField.ReferenceFieldAllowedTypes.Allowed) &&(referenceField is LayoutItemBinaryData))
            {
                isAllowedReferenceField = LayoutItemField.ReferenceFieldAllowedTypes.NotAllowed;
            }

            return isAllowedReferenceField;
        }

        public override OperationMessageCollection ChangePrinter(DeviceInfo newDeviceInfo)
        {
            OperationMessageCollection operationMessages = new OperationMessageCollection();
            // Work is done only when the printer number or the input device type changes;
            // otherwise an empty collection is returned without calling the base method.
            if (newDeviceInfo.PrinterInfo.No != this.PrinterNo || newDeviceInfo.InputDeviceInfo.DeviceTypeString != this.InputDeviceType)
            {
                // A device without sequence support fails here, before any value of this item has
                // been changed.
                if (!newDeviceInfo.InputDeviceInfo.IsAvailableSequence)
                {
                    throw new NotSupportedException(ErrorMessage.PasteSequenceError);
                }

                // Fixed values are adjusted using the new device's flag together with the current
                // device's flag, or false when there is no current device. This runs before
                // base.ChangePrinter switches the device.
                this.AdjustFixValueSequence(
                    newDeviceInfo.InputDeviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber,
                    this.InputDeviceInfo != null ? this.InputDeviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber : false);

                OperationMessageCollection newOps = base.ChangePrinter(newDeviceInfo);

                // Base messages are appended when present, so the caller receives a collection and
                // not null.
                if (newOps != null)
                {
                    operationMessages.AddRange(newOps);
                }
            }

            return operationMessages;
        }

        public bool AdjustFixValueSequence(bool isCurrentAditionalFunctionSequenceNumber, bool isPreviousAditionalFunctionSequenceNumber)
        {
            // When DataSet is false, the fixed text's length and the input length check are
            // adjusted for the device's sequence-number mode. Direction and step are then
            // normalised in every case. The method returns true when something may have been
            // rewritten.
            int adjustmentValue;
            bool updated = false;

            if (!this.DataSet)
            {
                if (this.DataType == DataTypes.Text)
                {
                    if (isCurrentAditionalFunctionSequenceNumber)
                    {
                        if (!isPreviousAditionalFunctionSequenceNumber)
                        {
                            // Switching into additional-function mode turns the fixed text's
                            // encoded byte count into the field length. For example, "0001" in a
                            // single-byte encoding gives Length 4. A count of 0 leaves Length as
                            // it was.
                            adjustmentValue = this.Encoding.GetByteCount(this.Text);
                            if (adjustmentValue > 0)
                            {
                                    this.Length = adjustmentValue;
                            }
                        }
                        else
                        {
                            // Both old and new devices have the additional function, so the
                            // existing Length is kept.
                            adjustmentValue = this.Length;
                            if (adjustmentValue > 0)
                            {
                                this.Length = adjustmentValue;
                            }
                        }
                    }
                    else
                    {
                        // Without the additional function, Length again follows the text's byte
                        // count.
                        adjustmentValue = this.Encoding.GetByteCount(this.Text);
                        if (adjustmentValue > 0)
                        {
                                this.Length = adjustmentValue;
                        }
                    }

                    // Text data reports an update even when Length ended up unchanged.
                    updated = true;
                }
                else if(this.DataType == DataTypes.Input)
                {
                    if(isCurrentAditionalFunctionSequenceNumber)
                    {
                        if (!isPreviousAditionalFunctionSequenceNumber)
                        {
                            // Switching into additional-function mode resets Input data to the
                            // Completion length check.
                            this.SequenceInputLengthCheck = SequenceInputLengthCheckTypes.Completion;
                        }
                        updated = true;
                    }
                }
            } 

            // Both targets are computed before anything is written, because both helpers read the
            // current Direction and step. Writing Direction first would change the step result.
            // For example, Subtraction with step 3 on an additional-function device gives Addition
            // and -3.
            SequenceDirectionTypes direction = getDirection(isCurrentAditionalFunctionSequenceNumber);
            int value = getAddAndSubSequenceValue(isCurrentAditionalFunctionSequenceNumber);

            // The two values are written together when either differs, so they stay a matching
            // pair.
            if (Direction != direction || AddAndSubSequenceValue != value)
            {
                this.Direction = direction;
                this.AddAndSubSequenceValue = value;
                updated = true;
            }

            return updated;
        }

        public override bool IsEnabledLength
        {
            get
            {
                bool result;
                // Table conversion makes the length editable, but in this class TableConversion is
                // false.
                if (this.TableConversion)
                {
                    result = true;
                }
                else
                {
                    switch (this.DataType)
                    {
                        // For these types the content comes from elsewhere, so the length cannot
                        // be edited.
                        case DataTypes.ExChar:
                        case DataTypes.Joined:
                        case DataTypes.Reference:
                            result = false;
                            break;

                        // Fixed text has an editable length only in additional-function mode.
                        // IsEnabledVariableLength gives Text the opposite answer, so exactly one
                        // of the two applies.
                        case DataTypes.Text:
                            result = this.IsAditionalFunctionSequenceNumber;
                            break;

                        // Input and the remaining types keep an editable length.
                        default:
                            result = true;
                            break;
                    }
                }
                return result;
            }
        }

        public override bool IsEnabledVariableLength
        {
            get
            {
                bool result;
                if (this.TableConversion)
                {
                    result = false;
                }
                else
                {
                    switch (this.DataType)
                    {
                        case DataTypes.BinaryData:
                            // Binary data in a preset layout with DataSet has a fixed length.
                            // Otherwise FreeSize decides when an area is defined, which never
                            // happens in this class, and variable length is allowed.
                            if (this.LayoutFinder != null && this.LayoutFinder.IsPresetLayout && this.DataSet)
                            {
                                result = false;
                                break;
                            }
                            else
                            {
                                if (this.IsAreaDefined)
                                {
                                    result = this.FreeSize;
                                    break;
                                }
                                else
                                {
                                    result = true;
                                    break;
                                }
                            }

                        case DataTypes.Text:
                            // Text allows variable length only when the device lacks the
                            // additional function.
                            result = !this.IsAditionalFunctionSequenceNumber;
                            break;

                        default:
                            result = false;
                            break;
                    }
                }
                return result;
            }
        }

        [Browsable(false)]
        public bool IsEnabledSaveSequence
        {
            get
            {
                bool result;
                // Saving the sequence value is offered for Text and Input data, and only on an
                // additional-function device.
                switch (this.DataType)
                {
                    case DataTypes.Text:
                    case DataTypes.Input:
                        result = true;
                        break;

                    default:
                        result = false;
                        break;
                }
                return result && this.IsAditionalFunctionSequenceNumber;
            }
        }

        [Browsable(false)]
        public bool IsEnabledClearTimingSequence
        {
            get
            {
                bool result;
                // Clear timing is offered only when this item's own stored SaveSequenceValue is
                // set and the device has the additional function.
                bool saveSequenceValue = ((LayoutFileItemSequence)this.mLayoutFileItem).SaveSequenceValue;
                if (saveSequenceValue)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                return result && this.IsAditionalFunctionSequenceNumber;
            }
        }

        [Browsable(false)]
        public bool IsEnabledSetPassCheckValueSequence
        {
            get
            {
                bool result;
                // Text data needs SaveSequenceValue to be on, Input data qualifies
                // unconditionally, and every other type is excluded. The device's format must also
                // enable pass checking.
                if (this.DataType == DataTypes.Text)
                {
                    bool saveSequenceValue = ((LayoutFileItemSequence)this.mLayoutFileItem).SaveSequenceValue;
                    if (saveSequenceValue)
                    {
                        result = true;
                    }
                    else
                    {
                        result = false;
                    }
                }
                else if (this.DataType == DataTypes.Input)
                {
                    result = true;
                }
                else
                {
                    result = false;
                }
                // InputDeviceInfo is read only after IsAditionalFunctionSequenceNumber confirms a
                // device is set.
                return result && this.IsAditionalFunctionSequenceNumber && (this.InputDeviceInfo.FormatInfo.EnableCheckPass);
            }
        }

        public override DataTypes DataType
        {
            get
            {
                return base.DataType;
            }
            set
            {
                LayoutFileItemField fileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                DataTypes oldValue = fileItemField.DataType;

                base.DataType = value;
            }
        }

        [Browsable(false)]
        public bool IsAditionalFunctionSequenceNumber
        {
            // The device's extended commands decide this flag; with no input device it is false.
            // Many enable checks and the length rules above depend on it.
            get
            {
                bool result;
                InputDeviceInfo deviceInfo = this.InputDeviceInfo;
                if (deviceInfo == null)
                {
                    result = false;
                }
                else
                {
                    result = deviceInfo.ExtendedCommandInfo.IsAditionalFunctionSequenceNumber;
                }
                return result;
            }
        }

        public override string InputValue
        {
            get
            {
                string result;
                // The separate mInputValue is used only for fixed-usage Input data. Because
                // TextUseage here reports Default, reads and writes go to Text unless a subclass
                // overrides TextUseage.
                if (DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed)
                {
                    result = mInputValue;
                }
                else
                {
                    result = Text;
                }
                return result;
            }
            set
            {
                if (DataType == DataTypes.Input && TextUseage == TextUseageTypes.Fixed)
                {
                    mInputValue = value;
                }
                else
                {
                    Text = value;
                }
            }
        }

        [LocalizedCategory("DisplayNameFieldCategorySequenceInputCheck")]
        [LocalizedDisplayName("DisplayNameFieldSequenceInputLengthCheck")]
        public virtual SequenceInputLengthCheckTypes SequenceInputLengthCheck
        {
            get
            {
                SequenceInputLengthCheckTypes result;
                // For Input data the stored value is checked against the choices the property's
                // converter offers for this item.
                if (DataType == DataTypes.Input || TableConversion)
                {
                    result = ((LayoutFileItemField)this.mLayoutFileItem).SequenceInputLengthCheck;
                    PropertyDescriptor property = TypeDescriptorUtility.GetProperty(this, "SequenceInputLengthCheck", false);
                    TypeConverter converter;
                    if (property == null)
                    {
                        converter = null;
                    }
                    else
                    {
                        converter = property.Converter;
                    }
                    TypeConverter.StandardValuesCollection standardValues;
                    if (converter == null)
                    {
                        standardValues = null;
                    }
                    else
                    {
                        // The context carries this instance and the property, so the converter can
                        // compute the choices for this particular item.
                        TypeDescriptorContext context = new TypeDescriptorContext(null, this, property);
                        if (converter.GetStandardValuesSupported(context))
                        {
                            standardValues = converter.GetStandardValues(context);
                        }
                        else
                        {
                            standardValues = null;
                        }
                    }
                    if (standardValues != null)
                    {
                        bool isValueAvailable = false;
                        // The loop finds whether the stored value is among the offered choices.
                        foreach (object obj in standardValues)
                        {
                            if ((SequenceInputLengthCheckTypes)obj == result)
                            {
                                isValueAvailable = true;
                            }
                        }
                        // When the stored value is not offered, the first choice is reported
                        // instead, and the stored data stays untouched. For example, if
                        // NoZeroInput is stored but only Completion and InputRequired are offered,
                        // the getter returns Completion. The Count check avoids indexing an empty
                        // list.
                        if (!isValueAvailable && standardValues.Count > 0)
                        {
                            result = (SequenceInputLengthCheckTypes)standardValues[0];
                        }
                    }
                }
                else if (DataType == DataTypes.Reference)
                {
                    // Reference items report their referenced sequence's setting. A missing
                    // reference, or one that points back at this item, gives Completion, which
                    // avoids recursing on itself.
                    LayoutItemSequence referenceField = this.ReferenceField as LayoutItemSequence;
                    if (referenceField == null || referenceField == this)
                    {
                        result = SequenceInputLengthCheckTypes.Completion;
                    }
                    else
                    {
                        result = referenceField.SequenceInputLengthCheck;
                    }
                }
                else
                {
                    // Any other data type reports Completion.
                    result = SequenceInputLengthCheckTypes.Completion;
                }
                return result;
            }
            set
            {
                LayoutFileItemField fileItemField = (LayoutFileItemField)this.mLayoutFileItem;
                SequenceInputLengthCheckTypes oldValue = fileItemField.SequenceInputLengthCheck;

                // The stored value is compared directly, so the getter's substitutions do not stop
                // a write.
                if (oldValue != value)
                {
                    LayoutUndoTransaction transaction = this.StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, this.mLayoutFileItem, "SequenceInputLengthCheck", value);
                        PresetTableDefinition presetTableDefinition = this.PresetTableDefinition;
                        // When a preset table definition exists,
                        // ShowWarningForDifferenceOfInputLengthCheck is called with it inside the
                        // same transaction.
                        if (presetTableDefinition != null)
                        {
                            ShowWarningForDifferenceOfInputLengthCheck(presetTableDefinition);
                        }
                    }
                    finally
                    {
                        this.CommitTransaction(transaction);
                    }
                }
            }
        }

        public int getAddAndSubSequenceValue(bool isAditionalFunctionSequenceNumber)
        {
            // In additional-function mode a subtracting direction is folded into the sign of the
            // step: Subtraction with 3 gives -3. Addition, or a step of zero or below, is returned
            // unchanged. Without the additional function both branches give 1, so the step becomes
            // 1 whatever is stored.
            int value = AddAndSubSequenceValue;

            if (isAditionalFunctionSequenceNumber)
            {
                if (this.Direction == SequenceDirectionTypes.Subtraction
                    && (0 < this.AddAndSubSequenceValue))
                {
                    value = -1 * AddAndSubSequenceValue;
                }
            }
            else
            {
                if (0 < this.AddAndSubSequenceValue)
                {
                    value = 1;
                }
                else
                {
                    value = 1;
                }
            }

            return value;
        }

        public SequenceDirectionTypes getDirection(bool isAditionalFunctionSequenceNumber)
        {
            // Paired with getAddAndSubSequenceValue. In additional-function mode Subtraction
            // becomes Addition, because the other helper moves the sign into the step. Otherwise a
            // step of zero or below selects Subtraction: step -2 gives Subtraction with step 1. A
            // positive step keeps the current direction.
            SequenceDirectionTypes direction = this.Direction;

            if (isAditionalFunctionSequenceNumber)
            {
                if (this.Direction == SequenceDirectionTypes.Subtraction)
                {
                    direction = SequenceDirectionTypes.Addition;
                }
            }
            else if (0 >= this.AddAndSubSequenceValue)
            {
                direction = SequenceDirectionTypes.Subtraction;
            }

            return direction;
        }
    }
}
