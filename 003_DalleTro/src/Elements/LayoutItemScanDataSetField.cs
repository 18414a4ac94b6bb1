/*
 * Defines a layout element for a scan-data-set field whose name, type and length are fixed by the
 * code rather than by the user. Its special name is a fixed GUID and its display name comes from
 * the language strings. Its length comes from the project's input device format. It counts as an
 * input field only while another item refers to it. Editing is handed to EditScanDataSetField for
 * both pre-edit and edit results.
 */
using System;
using System.ComponentModel;
using System.Drawing.Design;

using DalleTro.Files;
using DalleTro.Elements;
using DalleTro.Finder;
using DalleTro.Edit;
using DalleTro.PrinterInfos;
using DalleTro.Language;

namespace DalleTro.Elements
{
    [Serializable()]
    public class LayoutItemScanDataSetField : LayoutItemSpecialField
    {
        /// <summary>
        /// Static and writable, so a change here affects every instance, because DefaultName reads
        /// it on each call.
        /// </summary>
        public static string DisplayNameScanDataSetField = DisplayString.DisplayNameSpecialFieldNameScanDataSet;

        public const string NameGuid = "{F8140BDF-8801-4CB9-A595-7ACD2369BDF9}";
        public LayoutItemScanDataSetField(LayoutItemFinder layoutFinder) : base(layoutFinder) { }

        #region Name

        public override string DefaultName
        {
            get
            {
                var name = DisplayNameScanDataSetField;
                return name;
            }
        }

        public override string SpecialName
        {
            get { return NameGuid; }
        }

        [Browsable(false)]
        public override string Name
        {
            // The name is always a leading space plus DefaultName, and the empty setter discards
            // any rename.
            get { return " " + DefaultName; }
            set { }
        }
        #endregion

        #region VariableLength and Length and DataType and Input

        [Browsable(false)]
        public override bool VariableLength
        {
            get { return false; }
            // The empty setter discards assigned values, so this field never becomes
            // variable-length.
            set { }
        }

        [Browsable(false)]
        public override int Length
        {
            get 
            {
                // Returns 0 when no input device info is available; otherwise the format's maximum
                // field length, so a FieldLengthMax of 20 gives a Length of 20.
                var info = InputDeviceInfo;
                if (info == null) return 0;
                return info.FormatInfo.FieldLengthMax;
            }
            set { }
        }

        [Browsable(false)]
        public override DataTypes DataType
        {
            get { return DataTypes.Input; }
            set { }
        }

        public override bool IsInputItem
        {
            get { return IsInputFieldItem; }
        }

        public override bool IsInputFieldItem
        {
            // Being referred to is what makes this an input field, and both IsInputItem and
            // FieldType follow this flag.
            get { return IsReferredTo; }
        }
        public override bool IsAllowDisplay
        {
            get { return false; }
        }
        public override bool IsAllowPrintHistory
        {
            get { return false; }
        }

        public override bool IsAllowConditionTable
        {
            get { return false; }
        }

        [Browsable(false)]
        public bool IsAvailableReferre
        {
            get
            {
                // Without a project finder or input device info, nothing can refer to this field.
                if (ProjectFinder == null || ProjectFinder.InputDeviceInfo == null) return false;

                // All three conditions must hold: the format enables the set-refer field for
                // barcode search, the project is a preset-table project, and the interchangeable
                // search barcode mode is off.
                var avail = ProjectFinder.InputDeviceInfo.FormatInfo.EnableSearchBarcodeSetReferField;
                avail &= ProjectFinder.IsPresetTableProject;
                avail &= !ProjectFinder.IsSearchBarcodeModeInterchangeableFItoolPRO;
                return avail;
            }
        }

        #endregion

        #region FieldType
        public override FieldTypes FieldType
        {
            get
            {
                // This reports ScanDataSet only while the field is referred to, and None
                // otherwise.
                if (IsInputFieldItem) { return FieldTypes.ScanDataSet; }
                return FieldTypes.None;
            }
        }

        public override bool IsValidDumpInputDefaultValue
        {
            get { return false; }
        }
        #endregion

        #region Methods

        public override EditField GetPreEditField(LayoutItem.EditMode mode)
        {
            var field = EditScanDataSetField.GetPreEditResult(this, mode);
            return field;
        }

        public override EditField GetEditField(LayoutItem.EditMode mode)
        {
            var field = EditScanDataSetField.GetEditResult(this, mode);
            return field;
        }

        public override EditField GetEditField(LayoutItem.EditMode mode, int page)
        {
            // The page argument is not used, so every page gets the same result as the
            // single-argument overload.
            var field = EditScanDataSetField.GetEditResult(this, mode);
            return field;
        }

        #endregion
    }
}
