using System;
using System.Data;
using System.Drawing.Printing;
using System.Windows.Forms;
using DalleTro.Elements;
using DalleTro.Files;
using DalleTro.Help;
using SylaRio.Properties;

namespace SylaRio
{
    /// <summary>
    /// One undo/redo record for a single import setting; only the field matching the operation type
    /// carries meaning, the others hold fixed defaults.
    /// </summary>
    public class ExtraUndoOperation : MarshalByRefObject, ICloneable
    {
        /// <summary>
        /// Operation type
        /// </summary>
        public enum OperationType
        {
            TextMergeTypeChange,
            MethodChange,
            UseHeaderChange,
            AutomaticNumberingChange,
            ExistingDataHandlingChange,
            DataChange
        }
        OperationType mType;
        TextMergeType mTextMergeType;
        LayoutTextMerge.ImportMethodTypes mMethod;
        bool mUseHeader;
        bool mAutomaticNumbering;
        ExistingDataHandlingType mExistingDataHandling;
        DataTable mData;

        /// <summary>
        /// Object initialization for the text merge type change operation
        /// The original value will be the current setting
        /// </summary>
        public ExtraUndoOperation(TextMergeType textMergeType)
        {
            mType = OperationType.TextMergeTypeChange;
            mTextMergeType = textMergeType;
            mMethod = LayoutTextMerge.ImportMethodTypes.Array;
            mUseHeader = false;
            mAutomaticNumbering = false;
            mExistingDataHandling = ExistingDataHandlingType.ConversionExistingData;
            mData = null;
        }
        /// <summary>
        /// Object initialization for the import method change operation
        /// The original value will be the current setting
        /// </summary>
        public ExtraUndoOperation(LayoutTextMerge.ImportMethodTypes method)
        {
            mType = OperationType.MethodChange;
            mTextMergeType = TextMergeType.Database;
            mMethod = method;
            mUseHeader = false;
            mAutomaticNumbering = false;
            mExistingDataHandling = ExistingDataHandlingType.ConversionExistingData;
            mData = null;
        }
        /// <summary>
        /// Object initialization for the use of header or automatic numbering change operation
        /// The original value will be the current setting
        /// </summary>
        public ExtraUndoOperation(OperationType type, bool value)
        {
            // Only UseHeaderChange and AutomaticNumberingChange are expected here; any other type
            // leaves both flags at their default false.
            mType = type;
            mTextMergeType = TextMergeType.Database;
            mMethod = LayoutTextMerge.ImportMethodTypes.Array;
            switch (type)
            {
                case OperationType.UseHeaderChange:
                    mUseHeader = value;
                    mAutomaticNumbering = false;
                    break;
                case OperationType.AutomaticNumberingChange:
                    mUseHeader = false;
                    mAutomaticNumbering = value;
                    break;
            }
            mExistingDataHandling = ExistingDataHandlingType.ConversionExistingData;
            mData = null;
        }
        /// <summary>
        /// Object initialization for existing data handling change operation
        /// The original value will be the current setting
        /// </summary>
        public ExtraUndoOperation(ExistingDataHandlingType existingDataHandling)
        {
            mType = OperationType.ExistingDataHandlingChange;
            mTextMergeType = TextMergeType.Database;
            mMethod = LayoutTextMerge.ImportMethodTypes.Array;
            mUseHeader = false;
            mAutomaticNumbering = false;
            mExistingDataHandling = existingDataHandling;
            mData = null;
        }
        /// <summary>
        /// Object initialization for the data change operation
        /// The original value will be the current setting
        /// </summary>
        public ExtraUndoOperation(DataTable data)
        {
            mType = OperationType.DataChange;
            mTextMergeType = TextMergeType.Database;
            mMethod = LayoutTextMerge.ImportMethodTypes.Array;
            mUseHeader = false;
            mAutomaticNumbering = false;
            mExistingDataHandling = ExistingDataHandlingType.ConversionExistingData;
            if (data == null)
            {
                mData = null;
            }
            else
            {
                // A copy is stored so that later edits to the dialog's table cannot alter the
                // saved state.
                mData = data.Copy();
            }
        }
        /// <summary>
        /// Copies the current object.
        /// </summary>
        /// <returns>Copied data.</returns>
        public object Clone()
        {
            // MemberwiseClone shares the DataTable reference, so the table is copied separately to
            // keep the clone independent.
            ExtraUndoOperation data = (ExtraUndoOperation)MemberwiseClone();
            if (mData != null)
            {
                data.mData = mData.Copy();
            }
            return data;
        }
        /// <summary>
        /// Gets the data.
        /// </summary>
        public DataTable Data
        {
            get
            {
                return mData;
            }
        }
        /// <summary>
        /// Gets the operation type.
        /// </summary>
        public OperationType Type
        {
            get
            {
                return mType;
            }
        }
        /// <summary>
        /// Stores the current values of the specified form as redo data
        /// </summary>
        /// <param name="form">Import settings dialog</param>
        public void SetRedo(ImportSettingsDialog form)
        {
            // Called after the change is made, this overwrites the stored value with the new one,
            // so the same record then holds the redo state; the field written is chosen by the
            // record's type.
            switch (mType)
            {
                case OperationType.TextMergeTypeChange:
                    mTextMergeType = form.TextMergeType;
                    break;
                case OperationType.MethodChange:
                    mMethod = form.Method;
                    break;
                case OperationType.UseHeaderChange:
                    mUseHeader = form.UseHeader;
                    break;
                case OperationType.AutomaticNumberingChange:
                    mAutomaticNumbering = form.AutomaticNumbering;
                    break;
                case OperationType.ExistingDataHandlingChange:
                    mExistingDataHandling = form.ExistingDataHandling;
                    break;
                case OperationType.DataChange:
                    // A copy is stored so later edits to the form's table do not alter this
                    // record.
                    mData = form.DataTable.Copy();
                    break;
            }
        }
        /// <summary>
        /// Undoes the operation to the specified form
        /// </summary>
        /// <param name="form">Import settings dialog</param>
        public void UndoOperation(ImportSettingsDialog form)
        {
            // Writes the stored value back to the dialog; which value is written depends only on
            // the operation type.
            switch (mType)
            {
                case OperationType.TextMergeTypeChange:
                    form.TextMergeType = mTextMergeType;
                    break;
                case OperationType.MethodChange:
                    form.Method = mMethod;
                    break;
                case OperationType.UseHeaderChange:
                    form.UseHeader = mUseHeader;
                    break;
                case OperationType.AutomaticNumberingChange:
                    form.AutomaticNumbering = mAutomaticNumbering;
                    break;
                case OperationType.ExistingDataHandlingChange:
                    form.ExistingDataHandling = mExistingDataHandling;
                    break;
                case OperationType.DataChange:
                    // A fresh copy is handed over each time, so the stored table stays unchanged
                    // and the record can be applied repeatedly.
                    form.DataTable = mData == null ? null : mData.Copy();
                    break;
            }
        }
    }
}
