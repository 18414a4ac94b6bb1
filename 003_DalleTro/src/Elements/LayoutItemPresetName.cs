/*
 * Defines a layout special field that holds a preset name as plain text. Its identity comes from a
 * fixed GUID and its caption from a display string. Its length comes from the input device's
 * preset table, and the preset-layout flag of its LayoutItemFinder decides whether it may be
 * displayed, logged in print history or used in condition tables. Several of its properties are
 * fixed values whose setters discard any assignment. Editing goes through EditPresetName, which
 * receives this item together with the requested edit mode.
 */
using System;
using System.ComponentModel;

using DalleTro.Edit;
using DalleTro.Finder;
using DalleTro.Files;
using DalleTro.Language;
using DalleTro.PrinterInfos;

namespace DalleTro.Elements
{
    [Serializable]
    public class LayoutItemPresetName:LayoutItemSpecialField
    {
        public LayoutItemPresetName( LayoutItemFinder layoutFinder )
            : base( layoutFinder )
        { }

        /// <summary>
        /// Returned as SpecialName, so every instance reports this same identifier whatever its
        /// other settings.
        /// </summary>
        public const string NameGuid = "{09BB8CDB-ECCE-44a2-9762-F5651119B797}";

        /// <summary>
        /// This is a mutable static read by DefaultName on every call. Assigning it renames the
        /// field for all instances at once. It is filled once, when the type is first initialised.
        /// </summary>
        public static string DisplayNamePresetName = DisplayString.DisplayNameSpecialFieldNamePresetName;

        public override string DefaultName
        {
            get
            {
                return DisplayNamePresetName;
            }
        }

        public override string SpecialName
        {
            get
            {
                return NameGuid;
            }
        }

        [Browsable( false )]
        public override string Name
        {
            get
            {
                // One leading space is prefixed to DefaultName. The setter is empty, so assigned
                // names are dropped and the shown name always follows DisplayNamePresetName.
                return " " + DefaultName;
            }
            set
            {
            }
        }

        [Browsable( false )]
        public override bool VariableLength
        {
            get
            {
                // Always fixed length. The empty setter means a property grid or code cannot
                // switch it to variable length.
                return false;
            }
            set
            {
            }
        }

        [Browsable( false )]
        public override int Length
        {
            get
            {
                // Returns 0 when no input device info is available. Otherwise it returns the
                // device's maximum preset item name length; for example, 16 there gives Length 16.
                // Assignments are ignored.
                InputDeviceInfo inputDeviceInfo = InputDeviceInfo;
                if ( inputDeviceInfo == null )
                {
                    return 0;
                }
                return (inputDeviceInfo.PresetTableInfo.ItemNameLengthMax);
            }
            set
            {
            }
        }

        public override bool DataSet
        {
            // Always true. Assignments are ignored.
            get
            {
                //データセット項目対象
                return true;
            }
            set
            {
            }
        }

        [Browsable( false )]
        public override DataTypes DataType
        {
            get
            {
                // Always Text, whatever is assigned.
                return DataTypes.Text;
            }
            set
            {
            }
        }

        [Browsable( false )]
        public override string Text
        {
            get
            {
                // Text and DataSetText read and write the same Text of the underlying file item,
                // so setting either one changes both. The cast throws InvalidCastException unless
                // mLayoutFileItem is a LayoutFileItemField.
                LayoutFileItemField prop = (LayoutFileItemField)mLayoutFileItem;
                return prop.Text;
            }
            set
            {
                LayoutFileItemField prop = (LayoutFileItemField)mLayoutFileItem;
                prop.Text = value;
            }
        }

        [Browsable( false )]
        public override string DataSetText
        {
            get
            {
                LayoutFileItemField prop = (LayoutFileItemField)mLayoutFileItem;
                return prop.Text;
            }
            set
            {
                LayoutFileItemField prop = (LayoutFileItemField)mLayoutFileItem;
                prop.Text = value;
            }
        }

        public override bool IsInputFieldItem
        {
            get
            {
                // Counts as an input field only while IsReferredTo is true, and FieldType is
                // derived from this.
                return IsReferredTo;
            }
        }

        public override bool IsAllowDisplay
        {
            get
            {
                // Display, print history and condition table share one test: false when there is
                // no finder, otherwise the finder's IsPresetLayout.
                LayoutItemFinder layoutFinder = LayoutFinder;
                if ( layoutFinder == null )
                {
                    return false;
                }
                return ( layoutFinder.IsPresetLayout );
            }
        }

        public override bool IsAllowPrintHistory
        {
            get
            {
                LayoutItemFinder layoutFinder = LayoutFinder;
                if ( layoutFinder == null )
                {
                    return false;
                }
                return ( layoutFinder.IsPresetLayout );
            }
        }

        public override bool IsAllowConditionTable
        {
            get
            {
                LayoutItemFinder layoutFinder = LayoutFinder;
                if ( layoutFinder == null )
                {
                    return false;
                }
                return ( layoutFinder.IsPresetLayout );
            }
        }

        public override FieldTypes FieldType
        {
            get
            {
                // A referenced field reports Preset; an unreferenced one reports None.
                if ( IsInputFieldItem == true )
                {
                    return FieldTypes.Preset;
                }
                else
                {
                    return FieldTypes.None;
                }
            }
        }

        public override EditField GetPreEditField( LayoutItem.EditMode mode )
        {
            EditPresetName result = EditPresetName.GetPreEditResult( this, mode );
            return result;
        }

        public override EditField GetEditField( LayoutItem.EditMode mode )
        {
            EditPresetName result = EditPresetName.GetEditResult( this, mode );
            return result;
        }

        public override EditField GetEditField( LayoutItem.EditMode mode, int page )
        {
            // The page argument is not used, so this returns the same result as the
            // single-argument overload.
            EditPresetName result = EditPresetName.GetEditResult( this, mode );
            return result;
        }

    }
}
