/*
 * Exposes barcode settings for the property grid and edit panels: the start and stop characters,
 * plus symbol parameters for PDF417, DataMatrix, QR and MaxiCode stored on the
 * LayoutFileItemBarcode behind mLayoutFileItem. Every setter follows one pattern. It returns early
 * when the value is unchanged, opens an undo transaction, validates through PropertyInputCheck
 * where a check exists, records the change with SetFieldValue, recomputes the item size with
 * SetSize, and commits in a finally block. The start/stop setters also re-run UpdateSearchBarcode,
 * showing warnings but rolling back on other errors. SetInputValueWithCheck validates an emulator
 * input by building a preview edit before recording it as an undoable field change.
 */
using System;
using System.Windows.Forms;
using System.ComponentModel;
using System.Drawing.Printing;
using DalleTro.Edit;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PropertyDisplay;
using DalleTro.Undo;
using System.Drawing.Design;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    public partial class LayoutItemBarcode : LayoutItemField
    {
        #region Interface

        /// <summary>
        /// Start charactor for GUI
        /// </summary>
        [TypeConverter(typeof(StartCharTypeConverter))]
        [Browsable(false)]
        public String StartCharForGui
        {
            // Hides the stored start character whenever neither the start/stop pair nor the start
            // character alone is enabled, so the panel shows an empty box rather than a stale
            // value.
            get
            {
                return IsEnabledStartCharForGui ? StartChar : String.Empty;
            }
            // The GUI setter changes both the StartStopChar flag and StartChar inside one
            // transaction, so the two stored fields cannot drift apart.
            set
            {
                // The comparison uses the GUI view, not the stored field. Setting an empty string
                // while the start character is disabled therefore does nothing, even if a
                // character is still stored.
                if (StartCharForGui != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Undo, Redo されるフィールド変更で StartStopChar と StartChar を合わせて変える。
                        LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                        // The current flag is the default result. Clearing the start character
                        // while a stop character is still set leaves StartStopChar as it was.
                        Boolean originalStartStopChar = layoutFileItem.StartStopChar;

                        // The descriptor for the browsable StartChar property is passed to the
                        // check, so validation against the GUI entry reports under that property.
                        PropertyDescriptor descForStartChar = TypeDescriptorUtility.GetProperty(this, "StartChar", false);
                        PropertyInputCheck.CheckInputStartChar(value, this, descForStartChar);

                        Boolean startStopChar = originalStartStopChar;
                        // Worked cases: value "" with StopChar "" gives false; value "" with
                        // StopChar "*" keeps the original flag; value "A" gives true whatever the
                        // stop character is.
                        if (String.IsNullOrEmpty(value))
                        {
                            if (String.IsNullOrEmpty(StopChar))
                            {
                                startStopChar = false;
                            }
                        }
                        else
                        {
                            startStopChar = true;
                        }
                        // The flag is written before the character and both go into the same
                        // transaction, so one undo reverts both fields.
                        SetFieldValue(transaction, mLayoutFileItem, "StartStopChar", startStopChar);
                        SetFieldValue(transaction, mLayoutFileItem, "StartChar", value);
                        try
                        {
                            // Recomputes the search barcode from the new character. A
                            // WarningException only informs the user and keeps the change, while
                            // any other exception undoes the transaction's field changes and
                            // propagates.
                            UpdateSearchBarcode(false);
                        }
                        catch (WarningException ex)
                        {
                            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            RollbackTransaction(transaction);
                            throw;
                        }
                        // The start character changes the encoded content, so the item's size is
                        // recomputed after the barcode update succeeds or only warns.
                        SetSize();
                    }
                    finally
                    {
                        // Runs even after a rollback or a validation exception, so every
                        // transaction opened by StartTransaction is closed here.
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Whether start or stop character is enabled for GUI
        /// </summary>
        [Browsable(false)]
        public Boolean IsEnabledStartCharForGui
        {
            // True when either the combined start/stop option or the start character on its own is
            // enabled; the panel uses it to decide whether the start character box applies.
            get
            {
                return IsEnabledStartStopChar || IsEnabledStartChar;
            }
        }

        /// <summary>
        /// Input string stop character
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryBarcode")]
        [LocalizedDisplayName("DisplayNameBarcodeStopChar")]
        [TypeConverter(typeof(StopCharTypeConverter))]
        public String StopChar
        {
            // A barcode that references another barcode field reports that field's stop character,
            // unless TableConversion is true. Otherwise it reads its own stored value, masked to
            // empty when the stop character is not enabled.
            get
            {
                LayoutItemField referenceField = ReferenceField;
                // The reference is followed only when it is itself a barcode. Other reference
                // fields fall through to this item's own stored value.
                if (referenceField is LayoutItemBarcode && !(TableConversion == true))
                {
                    return ((LayoutItemBarcode)referenceField).StopChar;
                }
                else
                {
                    // Example: with StartStopChar off, the getter returns "" even if the file item
                    // still holds "*", because IsEnabledStopChar is false.
                    return this.IsEnabledStopChar ? ((LayoutFileItemBarcode)mLayoutFileItem).StopChar : String.Empty;
                }
            }
            // Unlike StopCharForGui, this setter compares against the raw stored value and never
            // touches the StartStopChar flag. Setting a character here does not by itself enable
            // it.
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                String currentValue = layoutFileItem.StopChar;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Validation runs before the field is written, so a rejected value throws
                        // before anything is recorded in the transaction.
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "StopChar", false);
                        PropertyInputCheck.CheckInputStopChar(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "StopChar", value);
                        try
                        {
                            // Same error handling as the start character: a warning is shown and
                            // the change is kept; any other exception rolls back and rethrows.
                            UpdateSearchBarcode(false);
                        }
                        catch (WarningException ex)
                        {
                            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            RollbackTransaction(transaction);
                            throw;
                        }
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// Whether stop character is enable
        /// </summary>
        [Browsable(false)]
        public Boolean IsEnabledStopChar
        {
            // All three conditions must hold. The field is not a reference (or table conversion is
            // on), the start/stop option is set, and the barcode type's info says it supports a
            // stop character.
            get
            {
                // A reference field without table conversion takes its stop character from the
                // referenced barcode, so its own stop character counts as disabled.
                if (DataType != DataTypes.Reference || TableConversion == true)
                {
                    if (StartStopChar)
                    {
                        // With no barcode type information loaded, the stop character is treated
                        // as unavailable rather than raising an error.
                        if (BarcodeInfo != null)
                        {
                            return BarcodeInfo.IsAvailableStopChar;
                        }
                    }
                }
                return false;
            }
        }

        /// <summary>
        /// Input string stop character for GUI
        /// </summary>
        [Browsable(false)]
        [TypeConverter(typeof(StopCharTypeConverter))]
        public String StopCharForGui
        {
            // Mirrors StartCharForGui: the stored stop character is shown only while the combined
            // option or the stop character itself is enabled.
            get
            {
                return this.IsEnabledStopCharForGui ? StopChar : String.Empty;
            }
            // Keeps the StartStopChar flag consistent with the pair of characters by changing the
            // flag and StopChar together in one transaction.
            set
            {
                if (StopCharForGui != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Undo, Redo されるフィールド変更で StartStopChar と StopChar を合わせて変える。
                        LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                        Boolean originalStartStopChar = layoutFileItem.StartStopChar;

                        PropertyDescriptor descForStopChar = TypeDescriptorUtility.GetProperty(this, "StopChar", false);
                        PropertyInputCheck.CheckInputStopChar(value, this, descForStopChar);

                        Boolean startStopChar = originalStartStopChar;
                        // Worked cases: value "" with StartChar "" turns the flag off; value ""
                        // with StartChar "#" keeps the current flag; any non-empty value turns it
                        // on.
                        if (String.IsNullOrEmpty(value))
                        {
                            if (String.IsNullOrEmpty(StartChar))
                            {
                                startStopChar = false;
                            }
                        }
                        else
                        {
                            startStopChar = true;
                        }
                        // The flag is recorded first and then the character, so undo restores both
                        // in one step.
                        SetFieldValue(transaction, mLayoutFileItem, "StartStopChar", startStopChar);
                        SetFieldValue(transaction, mLayoutFileItem, "StopChar", value);
                        try
                        {
                            // A warning from recomputing the search barcode only informs the user.
                            // Other exceptions undo the changes in this transaction and propagate
                            // to the caller.
                            UpdateSearchBarcode(false);
                        }
                        catch (WarningException ex)
                        {
                            MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                        }
                        catch
                        {
                            RollbackTransaction(transaction);
                            throw;
                        }
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// パネル *Needs* Whether start or stop character is enabled for GUI
        /// </summary>
        [Browsable(false)]
        public Boolean IsEnabledStopCharForGui
        {
            // The panel enables the stop character box when either the combined option or the stop
            // character on its own is available.
            get
            {
                return IsEnabledStartStopChar || IsEnabledStopChar;
            }
        }

        /// <summary>
        /// 数字列の前に入る付加文字
        /// </summary>
        [Browsable(false)]
        public String OCRPrefix
        {
            // Adds a leading "0" to the human-readable digits only for UPC-E. Every other barcode
            // type gets an empty prefix.
            get
            {
                BarcodeTypes barcodeType = this.BarcodeType;
                if (barcodeType == BarcodeTypes.UPCE)
                {
                    return "0";
                }
                else
                {
                    return String.Empty;
                }
            }
        }

        /// <summary>
        /// PDF417 最小モジュール幅
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryPDF417")]
        [LocalizedDisplayName("DisplayNameBarcodePDF417_MinModuleWidth")]
        public Int32 PDF417_MinModuleWidth
        {
            // Read straight from the file item, with no reference or type-dependent masking.
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).PDF417_MinModuleWidth;
            }
            // The PDF417 setters share one pattern: skip if unchanged, validate with the
            // property's descriptor, record in the undo transaction, then resize the item, since
            // these parameters change the symbol's dimensions.
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.PDF417_MinModuleWidth;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // The descriptor lets the check name the property in its error message. If
                        // the check throws, no field has been written yet and the finally block
                        // still commits.
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "PDF417_MinModuleWidth", false);
                        PropertyInputCheck.CheckInputPDF417MinModuleWidth(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "PDF417_MinModuleWidth", value);
                        // Recomputes the item's bounds after the module width changes, so the
                        // layout reflects the new symbol size.
                        SetSize();
                    }
                    finally
                    {
                        // Runs whether validation succeeded or threw, so the transaction is closed
                        // in both cases.
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// パネル *Needs* PDF417 最小モジュール幅 最小値
        /// </summary>
        [Browsable(false)]
        public Int32 PDF417_MinModuleWidthMin
        {
            // Fixed lower bound for the panel's input control; hidden from the property grid by
            // Browsable(false).
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// パネル *Needs* PDF417 最小モジュール幅 最大値
        /// </summary>
        [Browsable(false)]
        public Int32 PDF417_MinModuleWidthMax
        {
            get
            {
                // Fixed upper bound, so the panel offers module widths from 1 to 9.
                return 9;
            }
        }

        /// <summary>
        /// PDF417 最小モジュールピッチ
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryPDF417")]
        [LocalizedDisplayName("DisplayNameBarcodePDF417_MinModulePitch")]
        public Int32 PDF417_MinModulePitch
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).PDF417_MinModulePitch;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.PDF417_MinModulePitch;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "PDF417_MinModulePitch", false);
                        PropertyInputCheck.CheckInputPDF417MinModulePitch(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "PDF417_MinModulePitch", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// パネル *Needs* PDF417 最小モジュールピッチ 最小値
        /// </summary>
        [Browsable(false)]
        public Int32 PDF417_MinModulePitchMin
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// パネル *Needs* PDF417 最小モジュールピッチ 最大値
        /// </summary>
        [Browsable(false)]
        public Int32 PDF417_MinModulePitchMax
        {
            get
            {
                // Fixed upper bound, so the panel offers module pitches from 1 to 24.
                return 24;
            }
        }

        /// <summary>
        /// PDF417 高水準エラー訂正コード用
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryPDF417")]
        [LocalizedDisplayName("DisplayNameBarcodePDF417_SecurityLevel")]
        public Int32 PDF417_SecurityLevel
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).PDF417_SecurityLevel;
            }
            set
            {
                // The security level is validated and resized like the other PDF417 settings.
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.PDF417_SecurityLevel;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "PDF417_SecurityLevel", false);
                        PropertyInputCheck.CheckInputPDF417SecurityLevel(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "PDF417_SecurityLevel", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// PDF417 データ列数
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryPDF417")]
        [LocalizedDisplayName("DisplayNameBarcodePDF417_DataCodeWord")]
        public Int32 PDF417_DataCodeWord
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).PDF417_DataCodeWord;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.PDF417_DataCodeWord;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "PDF417_DataCodeWord", false);
                        // The column count goes through its own input check before being stored.
                        PropertyInputCheck.CheckInputPDF417DataCodeWord(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "PDF417_DataCodeWord", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// PDF417 印刷シンボルの行数
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryPDF417")]
        [LocalizedDisplayName("DisplayNameBarcodePDF417_SymbolLineCount")]
        public Int32 PDF417_SymbolLineCount
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).PDF417_SymbolLineCount;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.PDF417_SymbolLineCount;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "PDF417_SymbolLineCount", false);
                        PropertyInputCheck.CheckInputPDF417SymbolLineCount(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "PDF417_SymbolLineCount", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// PDF417 簡易タイプ
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryPDF417")]
        [LocalizedDisplayName("DisplayNameBarcodePDF417_Reduced")]
        [TypeConverter(typeof(BoolTypeConverter))]
        public Boolean PDF417_Reduced
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).PDF417_Reduced;
            }
            // This boolean setter has no input check, since both values are accepted as they are.
            // It still records an undo step and resizes the item.
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Boolean currentValue = layoutFileItem.PDF417_Reduced;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Switching the reduced form changes the symbol's geometry, hence the
                        // SetSize call after the write.
                        SetFieldValue(transaction, mLayoutFileItem, "PDF417_Reduced", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// DataMatrix モジュールの高さ
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryDataMatrix")]
        [LocalizedDisplayName("DisplayNameBarcodeDataMatrix_CellSizeH")]
        [Browsable(false)]
        public Int32 DataMatrix_CellSizeH
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).DataMatrix_CellSizeH;
            }
            // No input check runs here: any integer is stored. The property is also hidden from
            // the property grid.
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.DataMatrix_CellSizeH;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Stored through SetFieldValue so the change can be undone, then the item
                        // is resized to match.
                        SetFieldValue(transaction, mLayoutFileItem, "DataMatrix_CellSizeH", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// パネル *Needs* DataMatrix モジュールの幅 最小値
        /// </summary>
        [Browsable(false)]
        public Int32 DataMatrix_CellSizeHMin
        {
            // Lower bound 1 and upper bound 16 for this cell dimension in the panel.
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// パネル *Needs* DataMatrix モジュールの幅 最大値
        /// </summary>
        [Browsable(false)]
        public Int32 DataMatrix_CellSizeHMax
        {
            get
            {
                // Upper bound for the panel control of DataMatrix_CellSizeH.
                return 16;
            }
        }

        /// <summary>
        /// DataMatrix モジュールの幅
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryDataMatrix")]
        [LocalizedDisplayName("DisplayNameBarcodeDataMatrix_CellSizeV")]
        public Int32 DataMatrix_CellSizeV
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).DataMatrix_CellSizeV;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.DataMatrix_CellSizeV;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "DataMatrix_CellSizeV", false);
                        PropertyInputCheck.CheckInputDataMatrixCellSizeV(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "DataMatrix_CellSizeV", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// パネル *Needs* DataMatrix モジュールの高さ 最小値
        /// </summary>
        [Browsable(false)]
        public Int32 DataMatrix_CellSizeVMin
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// パネル *Needs* DataMatrix モジュールの高さ 最大値
        /// </summary>
        [Browsable(false)]
        public Int32 DataMatrix_CellSizeVMax
        {
            get
            {
                // Upper bound for the panel control of DataMatrix_CellSizeV; both cell dimensions
                // share the 1 to 16 range.
                return 16;
            }
        }

        /// <summary>
        /// DataMatrix シンボルの1行のモジュール数
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryDataMatrix")]
        [LocalizedDisplayName("DisplayNameBarcodeDataMatrix_CellPerLine")]
        public Int32 DataMatrix_CellPerLine
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).DataMatrix_CellPerLine;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.DataMatrix_CellPerLine;
                // Cells per line and line count are stored without an input check, unlike the cell
                // size.
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Recorded in the undo transaction, then the item is resized for the new
                        // symbol dimensions.
                        SetFieldValue(transaction, mLayoutFileItem, "DataMatrix_CellPerLine", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// DataMatrix シンボルの行数
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryDataMatrix")]
        [LocalizedDisplayName("DisplayNameBarcodeDataMatrix_LineCount")]
        public Int32 DataMatrix_LineCount
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).DataMatrix_LineCount;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.DataMatrix_LineCount;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, mLayoutFileItem, "DataMatrix_LineCount", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// QR コードのモジュールサイズ
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryQR")]
        [LocalizedDisplayName("DisplayNameBarcodeQR_CellSize")]
        public Int32 QR_CellSize
        {
            // Read straight from the stored file item.
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).QR_CellSize;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.QR_CellSize;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Validated with the property's descriptor before storing; the panel's
                        // range for this value is 1 to 32.
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "QR_CellSize", false);
                        PropertyInputCheck.CheckInputQRCellSize(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "QR_CellSize", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// パネル *Needs* QR コードのモジュールサイズ 最小値
        /// </summary>
        [Browsable(false)]
        public Int32 QR_CellSizeMin
        {
            get
            {
                return 1;
            }
        }

        /// <summary>
        /// パネル *Needs* QR コードのモジュールサイズ 最大値
        /// </summary>
        [Browsable(false)]
        public Int32 QR_CellSizeMax
        {
            get
            {
                // Upper bound for the panel control of the QR module size.
                return 32;
            }
        }

        /// <summary>
        /// QR コードの誤り訂正レベル
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryQR")]
        [LocalizedDisplayName("DisplayNameBarcodeQR_ErrorCollection")]
        public QR_ErrorCollectionTypes QR_ErrorCollection
        {
            // The getter adjusts the stored level for Micro QR. The stored value is left
            // unchanged, so switching back to another QR type shows the original level again.
            get
            {
                QR_ErrorCollectionTypes ret = ((LayoutFileItemBarcode)mLayoutFileItem).QR_ErrorCollection;

                // Example: a stored H_30 reads as Q_25 while the type is MicroQR, and as H_30 for
                // any other type.
                if (BarcodeType == BarcodeTypes.MicroQR && ret == QR_ErrorCollectionTypes.H_30)
                {
                    ret = QR_ErrorCollectionTypes.Q_25;
                }
                return ret;
            }
            set
            {
                // The setter compares against the stored level, not the adjusted one. On Micro QR
                // with H_30 stored, setting Q_25 still writes a new value.
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                QR_ErrorCollectionTypes currentValue = layoutFileItem.QR_ErrorCollection;
                // No input check runs for this enum; any value different from the stored one is
                // recorded and the item resized.
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        SetFieldValue(transaction, mLayoutFileItem, "QR_ErrorCollection", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// MAXI コードのモード名
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryMAXI")]
        [LocalizedDisplayName("DisplayNameBarcodeMAXI_Mode")]
        public MAXI_ModeTypes MAXI_Mode
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).MAXI_Mode;
            }
            // The mode is stored without an input check and recorded for undo.
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                MAXI_ModeTypes currentValue = layoutFileItem.MAXI_Mode;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // Changing the mode can change the symbol, so the item is resized after
                        // the write.
                        SetFieldValue(transaction, mLayoutFileItem, "MAXI_Mode", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// MAXI コードのサービスクラス
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryMAXI")]
        [LocalizedDisplayName("DisplayNameBarcodeMAXI_ServiceClass")]
        [DefaultValue(1)]
        public Int32 MAXI_ServiceClass
        {
            // DefaultValue(1) lets the property grid show 1 as the default and offer a reset to
            // it.
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).MAXI_ServiceClass;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.MAXI_ServiceClass;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        // The service class is validated before it is written, so an out-of-range
                        // value throws before the transaction records anything.
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "MAXI_ServiceClass", false);
                        PropertyInputCheck.CheckInputMAXIServiceClass(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "MAXI_ServiceClass", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// MAXI コードの国コード
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryMAXI")]
        [LocalizedDisplayName("DisplayNameBarcodeMAXI_CountryCode")]
        [DefaultValue(1)]
        public Int32 MAXI_CountryCode
        {
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).MAXI_CountryCode;
            }
            // Same pattern as the service class: unchanged values are skipped, others are
            // validated, stored for undo and followed by a resize.
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                Int32 currentValue = layoutFileItem.MAXI_CountryCode;
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "MAXI_CountryCode", false);
                        PropertyInputCheck.CheckInputMAXICountryCode(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "MAXI_CountryCode", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        /// <summary>
        /// MAXI コード モード2・3専用 郵便番号データ（数字）
        /// </summary>
        [LocalizedCategory("DisplayNameBarcodeCategoryMAXI")]
        [LocalizedDisplayName("DisplayNameBarcodeMAXI_PostCode")]
        [DefaultValue("000")]
        public String MAXI_PostCode
        {
            // The postcode is a string with a property-grid default of "000".
            get
            {
                return ((LayoutFileItemBarcode)mLayoutFileItem).MAXI_PostCode;
            }
            set
            {
                LayoutFileItemBarcode layoutFileItem = (LayoutFileItemBarcode)mLayoutFileItem;
                String currentValue = layoutFileItem.MAXI_PostCode;
                // An ordinal string comparison decides whether anything changes; a null value
                // differs from any stored non-null string.
                if (currentValue != value)
                {
                    LayoutUndoTransaction transaction = StartTransaction();
                    try
                    {
                        PropertyDescriptor desc = TypeDescriptorUtility.GetProperty(this, "MAXI_PostCode", false);
                        // The postcode check runs before writing, so invalid digits never reach
                        // the file item.
                        PropertyInputCheck.CheckInputMaxiPostCode(value, this, desc);
                        SetFieldValue(transaction, mLayoutFileItem, "MAXI_PostCode", value);
                        SetSize();
                    }
                    finally
                    {
                        CommitTransaction(transaction);
                    }
                }
            }
        }

        #endregion

        #region Methods

        /// <summary>
        /// 印刷してよいか
        /// </summary>
        /// <param name="mode">編集モード</param>
        /// <returns>印刷してよいか</returns>
        public override Boolean IsPrintableItem(EditMode mode)
        {
            // The edit mode is ignored; printability depends only on the Printable property.
            return Printable;
        }

        /// <summary>
        /// Inputプロパティにエミュレーター用入力値をセットする
        /// </summary>
        /// <param name="value">入力値</param>
        /// <param name="testPrint">テスト印刷か</param>
        public override void SetInputValueWithCheck(String value, Boolean testPrint)
        {
            // The whole check-and-store sequence runs in one undo transaction, which is committed
            // in the finally block even if a check throws.
            LayoutUndoTransaction transaction = StartTransaction();
            try
            {
                // The previous input is saved so the trial value can be put in place just long
                // enough to build a preview.
                String originalInputValue = mInputValue;
                try
                {
                    // First check: the raw emulator input is validated against this field, with
                    // its Name used in messages and the test-print flag passed through.
                    PropertyInputCheck.CheckInputEmulator(value, this, Name, testPrint);
                    mInputValue = value;
                    // GetEditField reads mInputValue, so the trial value must be assigned before
                    // this call for the preview to encode the new input.
                    EditBarcode editBarcode = (EditBarcode)this.GetEditField(EditMode.Preview);
                    // An encoding error in the preview is turned into an ArgumentException, so the
                    // caller sees a single failure path.
                    if (editBarcode.Result == EditField.EditResultType.Error)
                    {
                        // The edit's own error text is appended in parentheses to the
                        // invalid-character message, and the field name fills the format
                        // placeholder.
                        String message = String.Format(System.Globalization.CultureInfo.InvariantCulture, ErrorMessage.InputInvalidCharError + "(" + editBarcode.ErrorMessage + ")", Name);
                        throw new ArgumentException(message);
                    }
                    // Second check: the binary data produced by the preview encoding is validated,
                    // not just the raw string.
                    PropertyInputCheck.CheckInputBinaryDataBarcode(editBarcode.Data, this, Name, true);

                    // Text の更新（テスト印刷に成功したとき）。
                    if (TableConversion == true)
                    {
                        // With table conversion on, Text is updated only after both checks pass.
                        this.Text = value;
                    }

                }
                finally
                {
                    // Redo はじめの状態は旧値、Redo 数回の状態は Text に相応する値。
                    mInputValue = originalInputValue;
                }

                // The new input is written through SetFieldValue so that undo can restore the
                // earlier value; the direct assignment above was only for the preview.
                SetFieldValue(transaction, this, "mInputValue", value);
            }
            finally
            {
                // Commits even when a check threw, so the transaction is always closed.
                CommitTransaction(transaction);
            }
        }

        /// <summary>
        /// BarWidth=1 に設定しようとしたときの確認メッセージを表示する。
        /// </summary>
        private void ShowBarWidthChangeConfirmMessage()
        {
            // Reuses the throwing check and turns its WarningException into a warning dialog, so
            // callers only get a message and no exception.
            try
            {
                ThrowBarWidthChangeWarningException();
            }
            catch (WarningException ex)
            {
                // The application title from the library configuration is the dialog caption, as
                // in the other warning dialogs in this class.
                MessageBox.Show(ex.Message, LibraryConfiguration.Default.ApplicationTitle, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// BarWidth=1 に設定しようとしたとき例外をスローする
        /// </summary>
        private void ThrowBarWidthChangeWarningException()
        {
            // Only a bar width of exactly 1 is checked; any other width returns without doing
            // anything.
            if (BarWidth == 1)
            {
                // Only the nine JAN13/JAN8 variants (plain, extension, OCR and price forms)
                // trigger the warning. Other barcode types accept a width of 1 silently.
                switch (BarcodeType)
                {
                    case BarcodeTypes.JAN13:
                    case BarcodeTypes.JAN13_Extension:
                    case BarcodeTypes.JAN13_OCR:
                    case BarcodeTypes.JAN8:
                    case BarcodeTypes.JAN8_Extension:
                    case BarcodeTypes.JAN8_OCR:
                    case BarcodeTypes.JAN13_Price:
                    case BarcodeTypes.JAN13_Price_Extension:
                    case BarcodeTypes.JAN13_Price_OCR:
                        {
                            // The BarWidth descriptor is looked up so the message can name the
                            // property as the user sees it.
                            PropertyDescriptor prop = TypeDescriptorUtility.GetProperty(this, "BarWidth", false);
                            string paramName = PropertyInputCheck.GetParameterName(prop);
                            // The localized confirmation text is formatted with the parameter name
                            // using the invariant culture.
                            string message = String.Format(System.Globalization.CultureInfo.InvariantCulture, MessageString.BarcodeWidth1Confirmation, paramName);
                            // Thrown for the caller to catch; ShowBarWidthChangeConfirmMessage
                            // turns a WarningException into a dialog.
                            throw new BarWidthTooSmallException(message);
                        }
                }
            }
        }

        #endregion
    }
}
